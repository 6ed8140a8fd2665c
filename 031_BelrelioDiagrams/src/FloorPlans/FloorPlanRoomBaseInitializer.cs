/*
 * Sets up a dropped room at four times the base thickness and twice the base size, applied after
 * base.Drop sets its defaults.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [Initializer(typeof(FloorPlanRoomBase))]
    public class FloorPlanRoomBaseInitializer : Initializer<FloorPlanRoomBase>
    {
        public override void Drop(FloorPlanRoomBase element, Vector2D point)
        {
            base.Drop(element, point);
            element.ActualThickness *= 4;
            element.Size *= 2;
        }
    }
}
