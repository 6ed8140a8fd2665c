/*
 * Sets up a new FloorPlanHitch: it gives the hitch the "Normal" style, fits it between two drawn
 * points, or enlarges the base defaults when the hitch is dropped at a point.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
	[Initializer(typeof(FloorPlanHitch))]
    public class FloorPlanHitchInitializer : Initializer<FloorPlanHitch>
    {
        public override void InitProperties(FloorPlanHitch element)
        {
            base.InitProperties(element);
            element.StyleName = "Normal";
        }

        public override void InitPosition(FloorPlanHitch element, Vector2D startPoint, Vector2D endPoint)
        {
            base.InitPosition(element, startPoint, endPoint);
            // Example: start (0,0) and end (6,8) give Center (3,4) and AbsoluteWidth 10.
            element.Center = (startPoint + endPoint) / 2;
            element.AbsoluteWidth = (startPoint - endPoint).Length;
        }

        public override void Drop(FloorPlanHitch element, Vector2D point)
        {
            base.Drop(element, point);
            element.Center = point;
            // The scaling runs after base.Drop, so it multiplies whatever width and thickness the
            // base left on the element.
            element.AbsoluteWidth *= 2.5;
            element.Thickness *= 4;
        }
    }
}
