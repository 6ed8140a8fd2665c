/*
 * Offers a command to reset a connection's custom route, added before the base provider's tags. It
 * appears only while the route has at least one point, and it replaces the route with an empty
 * CustomRoute.
 */
using System.Collections.Generic;
using Belrelio;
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
                items.Add(new SmartTagCommandItem(this.Localize("ResetConnectionRoute", "Reset connection route"), "", () => element.CustomRoute = new CustomRoute()));
            }
            base.GetSmartTags(element, items);
        }
    }
}
