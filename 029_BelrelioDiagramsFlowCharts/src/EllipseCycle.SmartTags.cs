/*
 * Puts an "Add element" command in front of the base smart tags for an elliptical cycle. The
 * command appends a new part styled "Node" to the end of the cycle's Elements.
 */
using Belrelio.Diagrams.FlowCharts; using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[SmartTagsProvider(typeof(EllipseCycle))]
	public class EllipseCycleSmartTagsProvider : SmartTagsProvider<EllipseCycle>
	{
		
		public override void GetSmartTags(EllipseCycle element, System.Collections.Generic.IList<SmartTagItem> items)
		{
			items.Add(new SmartTagCommandItem(Localize("AddElement", "Add element"), "", 
				() => {
	                var targetItems = element.Elements;
					var newPart = new EllipseCyclePart();
					newPart.StyleName = "Node";
	                targetItems.Add(newPart);
                }	
			)
	       );
		
			// The base tags are added after the custom command, so the command is listed first.
			base.GetSmartTags(element, items); 			
		}		
	}
}
