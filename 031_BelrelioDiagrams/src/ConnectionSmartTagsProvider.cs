/*
 * Offers a "Reset route" smart tag only when the connection has custom route points. Running it
 * swaps in an empty CustomRoute. The tag is added before the base smart tags.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [SmartTagsProvider(typeof(Connection))]
    public class ConnectionSmartTagsProvider : SmartTagsProvider<Connection>
    {
        public override void GetSmartTags(Connection element, IList<SmartTagItem> items)
        {
            if (element.CustomRoute.Points.Count > 0)
            {
                items.Add(new SmartTagCommandItem(Localize("ResetConnectionRoute", "Reset route"), "\uE10A", () =>
                  {
                      element.CustomRoute = new CustomRoute();
                  }));
            }

            base.GetSmartTags(element, items);
        }
    }
}
