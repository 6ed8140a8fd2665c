/*
 * A rotate operation for hooked hitches. On each mouse move it derives a target angle from the
 * pointer, and it flips the hitch's rotation direction when the target lies more than a quarter
 * turn from the hitch's current rotation.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    using Drawing;

    public class FloorPlanHitchHookedRotateOperation : RotateOperation
    {


        private FloorPlanHitch hitch;
        public FloorPlanHitchHookedRotateOperation(IContainer container, IMoveBehaviour moveBehaviour, FloorPlanHitch hitch)
            : base(container, moveBehaviour)
        {
            this.hitch = hitch;
        }

        #region Overrides of RotateOperation

        protected override void OnProceedOperation(MouseData data)
        {
            Vector2D newPos = ViewModel.ToModel(data.Position);

            // Logical bounds store rotation in degrees, so it is converted to radians to compare
            // with the pointer angle.
            double currentAngle = GeometryUtilities.ConvertToRadians(((ITransformer)MoveBehaviour).GetLogicalBounds().Rotation);
            // Uses the pivot inherited from RotateOperation and takes the angle of the
            // pivot-to-pointer vector, shifted by a quarter turn.
            double angle = (pivot - newPos).Angle - Math.PI / 2;
            // Shift and Ctrl each round the angle to a multiple of a fixed step; Shift wins if
            // both are held.
            if (data.ShiftPressed)
                angle = 0.08726646259971647 * Math.Round(angle / 0.08726646259971647);
            else if (data.CtrlPressed)
                angle = 0.7853981633974483 * Math.Round(angle / 0.7853981633974483);

            // A negative cosine means the gap exceeds a quarter turn. For example, current 0 and
            // target π gives cos = −1, so the rotation is inverted.
            if (Math.Cos(currentAngle - angle) < 0 && hitch != null)
            {
                hitch.ChangeRotationInvert();
            }


        }
        #endregion
    }
}
