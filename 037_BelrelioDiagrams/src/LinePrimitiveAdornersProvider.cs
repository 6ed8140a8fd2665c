/*
 * Adds start and end point handles to a LinePrimitive after the base adorners; each is bound to
 * its property by a lambda and uses the first-point or final-point style.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [AdornersProvider(typeof(LinePrimitive))]
    public class LinePrimitiveAdornersProvider : AdornersProvider<LinePrimitive>
    {
        public override void GetAdorners(LinePrimitive element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            adorners.Add(PointAdorner.Create(Container, element, e => e.StartPoint, false, PointAdornerStyle.FirstPoint));
            adorners.Add(PointAdorner.Create(Container, element, e => e.EndPoint, false, PointAdornerStyle.FinalPoint));
        }
    }
}
