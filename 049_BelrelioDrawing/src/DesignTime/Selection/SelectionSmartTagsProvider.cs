/*
 * Registers a smart-tags provider for SelectionElement through the attribute and adds nothing to
 * the generic base.
 */
namespace Belrelio.Drawing.DesignTime.Selection
{
    [SmartTagsProvider(typeof(SelectionElement))]
    public class SelectionSmartTagsProvider : SmartTagsProvider<SelectionElement>
    {
    }
}
