/*
 * Adds a command to the Switch smart-tag menu that mirrors the switch by inverting FlipElement.
 * The base provider's items follow it.
 */
namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    using System.Collections.Generic;

    using Belrelio.Drawing;

    [SmartTagsProvider(typeof(Switch))]
    public class SwitchSmartTagsProvider : SmartTagsProvider<Switch>
    {
        public override void GetSmartTags(Switch element, IList<SmartTagItem> items)
        {
            items.Add(new SmartTagCommandItem("Flip", "\uE109", delegate
            {
                // The captured element is the one the menu was built for.
                var target = element;
                target.FlipElement = !target.FlipElement;
                return;
            }));
            // The base items come after Flip.
            base.GetSmartTags(element, items);
        }
    }
}
