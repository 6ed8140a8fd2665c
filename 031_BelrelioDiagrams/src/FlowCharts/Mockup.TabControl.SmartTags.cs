/*
 * Builds a MockupTabControl's smart tags: four commands that set Kind to place the tabs left,
 * right, top or bottom. A separator follows, then the base mockup provider's items.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Represents the design-time behaviour for the <see cref="MockupTabControl"/> class.
	/// </summary>
	[SmartTagsProvider(typeof(MockupTabControl))]
	public class MockupTabControlSmartTagProvider : MockupSmartTagProvider<MockupTabControl>
	{
		public override void GetSmartTags(MockupTabControl element, IList<SmartTagItem> items)
		{
			// Each lambda captures element, so running the command later changes the element these
			// tags were built for.
			items.Add(new SmartTagCommandItem(Localize("LeftTabs"), "", () => { element.Kind = MockupTabControlKind.Left; }));
			items.Add(new SmartTagCommandItem(Localize("RightTabs"), "", () => { element.Kind = MockupTabControlKind.Right; }));
			items.Add(new SmartTagCommandItem(Localize("TopTabs"), "", () => { element.Kind = MockupTabControlKind.Top; }));
			items.Add(new SmartTagCommandItem(Localize("BottomTabs"), "", () => { element.Kind = MockupTabControlKind.Bottom; }));
			items.Add(new SmartTagSeparatorItem());

			base.GetSmartTags(element, items);
		}
	}
}
