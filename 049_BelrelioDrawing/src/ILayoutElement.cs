namespace Belrelio.Drawing
{
	/// <summary>
	/// Tells how a layout element is grouped.
	/// </summary>
	public enum LayoutElementGroupKind
	{
		Composite,
		Whole,
		Single
	}

	/// <summary>
	/// Tells whether a layout element is used or ignored.
	/// </summary>
	public enum LayoutElementIgnoreKind
	{
		Use,
		Ignore
	}

	public interface ILayoutElement
	{
		LayoutElementGroupKind LayoutElementGroupKind { get; }
		LayoutElementIgnoreKind LayoutElementIgnoreKind { get; }
	}
}
