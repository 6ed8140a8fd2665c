/*
 * Adds an "Edit text" smart tag to any text connection, ahead of the base provider's tags. The tag
 * opens the in-place editor with null text, resolved from the container when clicked.
 */
using Belrelio;
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams
{
    [SmartTagsProvider(typeof(TextConnectionBase))]
    public class TextConnectionBaseSmartTagsProvider : SmartTagsProvider<TextConnectionBase>
    {
        public override void GetSmartTags(TextConnectionBase element, IList<SmartTagItem> items)
        {
            items.Add(new SmartTagCommandItem(this.Localize("EditText", "Edit text"), "", () => this.Container.Resolve<InplaceEditorService>().ShowEditor(element, null)));
            base.GetSmartTags(element, items);
        }
    }

}
