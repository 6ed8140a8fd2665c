/*
 * Builds the smart-tag menu for a Transistor. It adds two commands, each inverting one boolean
 * display property of the clicked element, and then the base provider's items.
 */
namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    using System.Collections.Generic;

    using Belrelio.Drawing;

    [SmartTagsProvider(typeof(Transistor))]
    public class ArrowCycleSmartTagsProvider : SmartTagsProvider<Transistor>
    {
        public override void GetSmartTags(Transistor element, IList<SmartTagItem> items)
        {
            items.Add(new SmartTagCommandItem("Toggle Envelope", "\uE109", delegate
            {
                // The delegate captures the element passed in, so the command acts on that
                // transistor even when it runs later.
                var target = element;
                target.ShowEnvelope = !target.ShowEnvelope;
                return;
            }));
            items.Add(new SmartTagCommandItem("Flip", "\uE109", delegate
            {
                var target = element;
                target.FlipElement = !target.FlipElement;
                return;
            }));
            // Base items are appended last, so the two commands head the list.
            base.GetSmartTags(element, items);
        }
    }
}
