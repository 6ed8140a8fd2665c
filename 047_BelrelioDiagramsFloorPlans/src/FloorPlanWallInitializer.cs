/*
 * Sets up new walls: the style name, the endpoints, and, on drop, a 160-unit horizontal wall
 * centred on the drop point.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [Initializer(typeof(FloorPlanWall))]
    public class FloorPlanWallInitializer : Initializer<FloorPlanWall>
    {
        public override void InitProperties(FloorPlanWall element)
        {
            element.StyleName = "Normal";
        }

        public override void InitPosition(FloorPlanWall element, Vector2D startPoint, Vector2D endPoint)
        {
            element.StartPoint = startPoint;
            element.EndPoint = endPoint;
        }

        public override void Drop(FloorPlanWall element, Vector2D point)
        {
            base.Drop(element, point);
            InitPosition(element, point - new Vector2D(80D, 0.0), point + new Vector2D(80D, 0.0));
            // The thickness the element already holds is multiplied by four, so a zero thickness
            // stays zero.
            element.Thickness = element.Thickness * 4;
        }
    }
}
