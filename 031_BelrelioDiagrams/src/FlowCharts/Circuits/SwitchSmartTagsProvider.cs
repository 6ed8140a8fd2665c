/*
 * Gives Switch elements a single smart tag command that inverts FlipElement, followed by the base
 * provider's items.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Belrelio.Diagrams.FlowCharts.Circuits;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
	/// <summary>
	/// Smart tags of the switch: flipping its orientation.
	/// </summary>
	[SmartTagsProvider(typeof(Switch))]
	public class SwitchSmartTagsProvider : SmartTagsProvider<Switch>
	{
		public override void GetSmartTags(Switch element, IList<SmartTagItem> items)
		{
			// Each invocation inverts the current value, so two flips return the switch to its
			// original orientation.
			items.Add(new SmartTagCommandItem("Flip", "\xE109", () => element.FlipElement = !element.FlipElement));
			base.GetSmartTags(element, items);
		}
	}
}
