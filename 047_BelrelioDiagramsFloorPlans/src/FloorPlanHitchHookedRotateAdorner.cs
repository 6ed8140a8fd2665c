/*
 * A rotate handle for hitch elements, placed at relative position (0.5, 0) and displaced by (0,
 * -30). While it is dragged, it may invert the hitch's rotation before updating properties.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    public class FloorPlanHitchHookedRotateAdorner : RotateAdorner
    {
        public FloorPlanHitchHookedRotateAdorner(IContainer container, IDrawingElement element, IMoveBehaviour moveBehaviour = null) : base(container, element, moveBehaviour)
        {
            RelativePosition = new Vector2D(0.5, 0);
            AbsolutePositionDisplacement = new Vector2D(0, -30);
        }

        public override void MouseMove(MouseData data)
        {
            if (pressed)
            {
                var point = View.ToModel(data.Position);
                double initAngleInRad = GeometryUtilities.ConvertToRadians(((ITransformer)MoveBehaviour).GetLogicalBounds().Rotation);
                // The drag angle is the direction from the pointer to the pivot, in radians, less
                // a quarter turn.
                double angleInRad = (pivot - point).Angle - Math.PI / 2;
                if (data.ShiftPressed)
                {
                    // Shift snaps to multiples of 5 degrees and Ctrl to multiples of 45; e.g. 0.82
                    // rad (about 47 degrees) becomes 45 degrees with either key.
                    angleInRad = GeometryUtilities.ConvertToRadians(5) * Math.Round(angleInRad / GeometryUtilities.ConvertToRadians(5));
                }
                else if (data.CtrlPressed)
                {
                    angleInRad = GeometryUtilities.ConvertToRadians(45) * Math.Round(angleInRad / GeometryUtilities.ConvertToRadians(45));
                }

                var hitch = Element as FloorPlanHitch;
                // A negative cosine means the drag angle is more than 90 degrees from the current
                // rotation; e.g. current 0 and drag 120 degrees give -0.5. Only a FloorPlanHitch
                // is inverted.
                if (Math.Cos(initAngleInRad - angleInRad) < 0 && hitch != null)
                {
                    hitch.ChangeRotationInvert();
                }

                UpdateProperties();
            }
        }
    }
}
