/*
 * Rotates a hitch differently while it is hooked. When the drag starts, the adorner checks
 * IsHooked and, if it is set, uses an operation that never rotates the hitch freely. Each mouse
 * move computes the requested angle, optionally snaps it, and calls ChangeRotationInvert on the
 * hitch when that angle points against the current rotation.
 */
using Belrelio.Drawing;
using System;

namespace Belrelio.Diagrams.FloorPlans
{
    public class FloorPlanHitchHookedRotateOperation : RotateOperation
    {
        private FloorPlanHitch hitch;
        /// <summary>
        /// The base is given 0 for its last argument.
        /// </summary>
        public FloorPlanHitchHookedRotateOperation(IContainer container, IMoveBehaviour moveBehaviour, FloorPlanHitch hitch) : base(container, moveBehaviour, 0)
        {
            this.hitch = hitch;
        }

        /// <summary>
        /// base.OnProceedOperation is not called, so the only effect of a drag is the possible
        /// inversion.
        /// </summary>
        protected override void OnProceedOperation(MouseData data)
        {
            Vector2D p = this.ViewModel.ToModel(data.Position);
            double a = GeometryUtilities.ConvertToRadians(MoveBehaviour.GetLogicalBounds().Rotation);
            // Angle of the vector from the pointer to the pivot, less a quarter turn.
            double ra = (this.pivot - p).Angle - Math.PI / 2;
            if (data.ShiftPressed)
            {
                // Shift snaps to multiples of PI/36 (5 degrees); Ctrl, checked only when Shift is
                // up, snaps to 45 degrees.
                ra = Math.PI / 36 * Math.Round(ra / (Math.PI / 36));
            }
            else if (data.CtrlPressed)
            {
                ra = Math.PI / 4 * Math.Round(ra / (Math.PI / 4));
            }

            // A negative cosine means the requested angle is more than 90 degrees from the current
            // rotation. Example: rotation 0 and ra of 120 degrees give cos(-120 degrees) = -0.5,
            // so the hitch is inverted.
            if (Math.Cos(a - ra) < 0 && hitch != null)
            {
                hitch.ChangeRotationInvert();
            }
        }
    }

    public class FloorPlanHitchHookedRotateAdorner : RotateAdorner
    {
        FloorPlanHitch hitch;

        public FloorPlanHitchHookedRotateAdorner(IContainer container, FloorPlanHitch element, IMoveBehaviour moveBehaviour = null) : base(container, element, moveBehaviour)
        {
            hitch = element;
        }

        protected override OperationHandle CreateOperation()
        {
            // IsHooked is read only when the operation is created, so a drag keeps its mode even
            // if the hook state changes partway through.
            if (hitch.IsHooked)
            {
                return new FloorPlanHitchHookedRotateOperation(Container, MoveBehaviour, hitch);
            }
            return base.CreateOperation();
        }
    }
}
