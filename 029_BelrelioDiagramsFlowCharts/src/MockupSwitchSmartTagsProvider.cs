/*
 * Adds On and Off smart tags for a mockup switch, each setting IsActive directly. A separator
 * follows, and the inherited mockup tags come last, so the switch commands appear first.
 */
using Belrelio.Drawing;
using Belrelio.Diagrams;
using System.Collections.Generic;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Provides smart tags for MockupSwitch.
	/// </summary>
	[SmartTagsProvider(typeof(MockupSwitch))]
	public class MockupSwitchSmartTagsProvider : MockupSmartTagProvider<MockupSwitch>
	{
		public override void GetSmartTags(MockupSwitch element, IList<SmartTagItem> items)
		{
			items.Add(new SmartTagCommandItem(Localize("On"), () =>
			{
				element.IsActive = true;
			}));
            
			items.Add(new SmartTagCommandItem(Localize("Off"), () =>
			{
				element.IsActive = false;
			}));
			
			items.Add(new SmartTagSeparatorItem());
			
			base.GetSmartTags(element, items);
		}
	}
}
