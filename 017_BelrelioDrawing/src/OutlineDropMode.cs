namespace Belrelio.Drawing
{
	/// <summary>
	/// Where an item dropped in the outline tree is placed.
	/// </summary>
	public enum OutlineDropMode
	{
		None,
		Before,
		After,
		AfterAsFirstChild,
		Into,
		// the names the desktop designer's layers pane uses
		BeforeSibling = Before,
		AfterSibling = After,
		Inside = Into,
		AfterAllSiblings = AfterAsFirstChild
	}
}
