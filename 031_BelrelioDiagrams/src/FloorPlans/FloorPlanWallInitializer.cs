/*
 * Sets up new walls with the Normal style and endpoints taken from a drawn line. A dropped wall
 * becomes a horizontal wall 160 long, centred on the drop point.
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
            InitPosition(element, point - new Vector2D(80, 0), point + new Vector2D(80, 0));
            // Multiplies whatever thickness the wall holds after base.Drop, so the dropped wall is
            // four times as thick.
            element.Thickness *= 4;
        }

    }

}
