/*
 * Adds a ConnectionTextPositionAdorner and a ConnectionRouteAdorner to each Connection, in that
 * order, after the base adorners.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [AdornersProvider(typeof(Connection))]
    public class ConnectionAdornersProvider : AdornersProvider<Connection>
    {
        public override void GetAdorners(Connection element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            adorners.Add(new ConnectionTextPositionAdorner(this.Container, element));
            adorners.Add(new ConnectionRouteAdorner(this.Container, element));
        }
    }
}
