/*
 * Provides wall handles: two connectable end handles and one thickness handle. The thickness
 * handle sits off EndPoint, perpendicular to the wall at half the thickness. Dragging it sets
 * thickness to twice its distance from the wall line, so the getter and setter undo each other.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FloorPlans
{
    [AdornersProvider(typeof(FloorPlanWall))]
    public class FloorPlanWallAdornersProvider : AdornersProvider<FloorPlanWall>
    {
        public override void GetAdorners(FloorPlanWall element, System.Collections.Generic.IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            // The last lambda gives each end handle the opposite end's position.
            adorners.Add(new ConnectPointAdorner(Container, element, element.StartPort, () => element.StartPoint, p => element.StartPoint = p, () => element.EndPoint));
            adorners.Add(new ConnectPointAdorner(Container, element, element.EndPort, () => element.EndPoint, p => element.EndPoint = p, () => element.StartPoint));
            adorners.AddAdornerPoint(element, GetThicknessControlPoint, SetThicknessControlPoint, "StartPoint,EndPoint,Thickness");
        }

        public Vector2D GetThicknessControlPoint(FloorPlanWall element)
        {
            var p1 = element.StartPoint;
            var p2 = element.EndPoint;
            // E.g. start (0,0), end (100,0) and thickness 20: the offset turned a quarter turn and
            // rescaled to 10 is (0,10), so the handle sits at (100,10).
            return p2 + (p2 - p1).Rotate(System.Math.PI / 2).GetReScaleVector(element.Thickness / 2);
        }

        public void SetThicknessControlPoint(FloorPlanWall element, Vector2D value)
        {
            // Dragging to (100,10) gives 2 * 10 = 20.
            element.Thickness = 2 * GeometryUtilities.GetDistanceToLine(value, element.StartPoint, element.EndPoint);
        }
    }
}
