/*
 * Supplies the editing handles for an angle dimension. After the base handles, it adds a
 * connect-point handle that reads and writes CalloutPoint through the two lambdas and accepts any
 * port except a FigurePort. It then adds a draggable point bound to TextPosition through the
 * getter and setter below, passing the StartPoint, EndPoint, Angle and CalloutSize names along to
 * AddAdornerPoint.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using System.Collections.Generic;

namespace Belrelio.Diagrams.FloorPlans
{
    [AdornersProvider(typeof(FloorPlanAngleDimension))]
    public class FloorPlanAngleDimensionAdornersProvider : AdornersProvider<FloorPlanAngleDimension>
    {
        public override void GetAdorners(FloorPlanAngleDimension element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            adorners.Add(new ConnectPointAdorner(Container, element, element.CalloutPort, () => element.CalloutPoint,
                p => element.CalloutPoint = p, null, 
                port => port is not FigurePort));
            this.AddAdornerPoint(adorners, element, GetTextControlPoint, SetTextControlPoint, "StartPoint,EndPoint,Angle,CalloutSize");
        }

        public Vector2D GetTextControlPoint(FloorPlanAngleDimension element) => element.TextPosition;

        public void SetTextControlPoint(FloorPlanAngleDimension element, Vector2D value) => element.TextPosition = value;
    }
}
