/*
 * When a room is dropped, the base initializer runs first, and then its thickness is multiplied by
 * four and its size by two.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [Initializer(typeof(FloorPlanRoomBase))]
    public class FloorPlanRoomBaseInitializer : Initializer<FloorPlanRoomBase>
    {
        #region Overrides of Initializer

        public override void Drop(FloorPlanRoomBase element, Vector2D point)
        {
            base.Drop(element, point);

            element.ActualThickness *= 4.0;
            element.Size *= 2.0;
        }

        #endregion

    }
}
