using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Провайдер умных тэгов соединений
    /// </summary>
    [SmartTagsProvider(typeof(Connection))]
    public class ConnectionSmartTagsProvider : SmartTagsProvider<Connection>
    {
        /// <inheritdoc/>
        public override void GetSmartTags(Connection element, IList<SmartTagItem> items)
        {
            // добавляем умную команду сброса маршрута, если есть опорные точки
            if (element.CustomRoute.Points.Count > 0)
                items.Add(new SmartTagCommandItem(Localize("ResetConnectionRoute", "Reset route"), "\xE10A",
                    () => element.CustomRoute = new CustomRoute()));

            // The reset command is added before the base items, so it comes first in the list;
            // with no route points it is left out.
            base.GetSmartTags(element, items);
        }
    }
}
