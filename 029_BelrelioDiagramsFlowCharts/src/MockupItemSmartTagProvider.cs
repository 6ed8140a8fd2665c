/*
 * Offers smart-tag commands that switch a mockup item between its control kinds. They come ahead
 * of the tags supplied by the base provider, with a separator between the two sets.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.FlowCharts
{
  [SmartTagsProvider(typeof(MockupItem))]
  public class MockupItemSmartTagProvider : MockupSmartTagProvider<MockupItem>
  {
    public override void GetSmartTags(MockupItem element, IList<SmartTagItem> items)
    {
      // Each lambda captures element, so running a command changes Kind on the item the menu was
      // built for. Nothing is resized here, so the default sizes from the initializer are not
      // reapplied.
      items.Add(new SmartTagCommandItem(Localize("Label"), "", () => element.Kind = MockupItemKind.Label));
      items.Add(new SmartTagCommandItem(Localize("Link"), "", () => element.Kind = MockupItemKind.Link));
      items.Add(new SmartTagCommandItem(Localize("Button"), "", () => element.Kind = MockupItemKind.Button));
      items.Add(new SmartTagCommandItem(Localize("TextBox"), "", () => element.Kind = MockupItemKind.TextBox));
      items.Add(new SmartTagCommandItem(Localize("SearchTextBox"), "", () => element.Kind = MockupItemKind.SearchTextBox));
      items.Add(new SmartTagCommandItem(Localize("CheckBoxOn"), "", () => element.Kind = MockupItemKind.CheckBoxOn));
      items.Add(new SmartTagCommandItem(Localize("CheckBoxOff"), "", () => element.Kind = MockupItemKind.CheckBoxOff));
      items.Add(new SmartTagCommandItem(Localize("RadioButtonOn"), "", () => element.Kind = MockupItemKind.RadioButtonOn));
      items.Add(new SmartTagCommandItem(Localize("RadioButtonOff"), "", () => element.Kind = MockupItemKind.RadioButtonOff));
      items.Add(new SmartTagCommandItem(Localize("ComboBox"), "", () => element.Kind = MockupItemKind.ComboBox));
      items.Add(new SmartTagCommandItem(Localize("NumericUpDown"), "", () => element.Kind = MockupItemKind.NumericUpDown));
      // The separator is added before base.GetSmartTags, so the base tags follow the kind list.
      items.Add(new SmartTagSeparatorItem());
      base.GetSmartTags(element, items);
    }
  }
}
