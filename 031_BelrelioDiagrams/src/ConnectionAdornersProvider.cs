/*
 * Adds two handles to a Connection's base adorners: one for moving its text position and one for
 * editing its route.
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
            adorners.Add(new ConnectionTextPositionAdorner(Container, element));
            adorners.Add(new ConnectionRouteAdorner(Container, element));
        }
    }
}
