namespace Belrelio.Drawing.DesignTime.Selection
{
	/// <summary>
	/// Provides smart tags for the <see cref="SelectionElement"/>.
	/// </summary>
	[SmartTagsProvider(typeof(SelectionElement))]
	public class SelectionSmartTagsProvider : SmartTagsProvider<SelectionElement>
	{
	}
}
