/*
 * Builds a MockupBar's smart tags: three commands that set its Kind to button bar, menu bar or
 * link bar. A separator follows, then the base provider's items, so these commands come first.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [SmartTagsProvider(typeof(MockupBar))]
    public class MockupBarSmartTagProvider : MockupSmartTagProvider<MockupBar>
    {
        public override void GetSmartTags(MockupBar element, IList<SmartTagItem> items)
        {
            items.Add(new SmartTagCommandItem(Localize("ButtonBar"), "", () => { element.Kind = MockupBarKind.ButtonBar; }));
            items.Add(new SmartTagCommandItem(Localize("MenuBar"), "", () => { element.Kind = MockupBarKind.MenuBar; }));
            items.Add(new SmartTagCommandItem(Localize("LinkBar"), "", () => { element.Kind = MockupBarKind.LinkBar; }));
            items.Add(new SmartTagSeparatorItem());
            base.GetSmartTags(element, items);
        }
    }
}
