/*
 * Supplies the smart tag commands for Transistor elements. Two commands invert the element's
 * ShowEnvelope and FlipElement flags, and then the base provider's items are appended.
 */
using System.Collections.Generic;
using Belrelio.Diagrams.FlowCharts.Circuits;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
	/// <summary>
	/// Smart tags of the transistor: its envelope and flipping its orientation.
	/// </summary>
	[SmartTagsProvider(typeof(Transistor))]
	public class ArrowCycleSmartTagsProvider : SmartTagsProvider<Transistor>
	{
		public override void GetSmartTags(Transistor element, IList<SmartTagItem> items)
		{
			// Each lambda inverts the flag's current value when invoked, so choosing a command
			// twice restores the original state.
			items.Add(new SmartTagCommandItem("Toggle Envelope", "\xE109", () => element.ShowEnvelope = !element.ShowEnvelope));
			items.Add(new SmartTagCommandItem("Flip", "\xE109", () => element.FlipElement = !element.FlipElement));
			// Called last, so the base items appear after these two commands.
			base.GetSmartTags(element, items);
		}
	}
}
