/*
 * Puts an Edit text item at the top of a text block's smart-tag menu, ahead of the base items;
 * clicking it opens the in-place editor with null as the initial text.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

using Belrelio;

namespace Belrelio.Diagrams
{
  [SmartTagsProvider(typeof(TextBlockBase))]
  public class TextBlockBaseSmartTagsProvider : SmartTagsProvider<TextBlockBase>
  {
    public override void GetSmartTags(TextBlockBase element, IList<SmartTagItem> items)
    {
      items.Add(new SmartTagCommandItem(Localize("EditText", "Edit text"), "", () => { Container.Resolve<InplaceEditorService>().ShowEditor(element, null); }));
      base.GetSmartTags(element, items);
    }
  }
}
