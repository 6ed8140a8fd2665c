/*
 * Rotates an element around the centre of its logical bounds while the pointer drags. Start opens
 * a content manipulation and a change tracker transaction and operation, suspends layout, and
 * picks the angle step. Each move sets the rotation so that the pivot-to-pointer direction,
 * rounded to that step, becomes the element's angle. End commits and Cancel rolls back; both close
 * everything Start opened.
 */
using System;

namespace Belrelio.Drawing
{
    public class RotateOperation : OperationHandle
    {
        protected Vector2D pivot;
        protected Vector2D currentPoint;
        double actualSnap;
        public RotateOperation(IContainer container, IMoveBehaviour moveBehaviour, double angleSnap = 0) : base(container)
        {
            this.MoveBehaviour = moveBehaviour;
            this.AngleSnap = angleSnap;
        }

        public IMoveBehaviour MoveBehaviour { get; }

        public double AngleSnap { get; }

        /// <summary>
        /// Rounds to the nearest multiple of the step in radians; a zero step passes the angle
        /// through unchanged. Example: 47° with a 5° step gives 45°.
        /// </summary>
        double GetSnappedAngle(double angle)
        {
            if(actualSnap!=0)
            {
                return actualSnap * Math.Round(angle / actualSnap);
            }
            return angle;
            
        }

        protected override void OnStartOperation(MouseData data)
        {
            ViewModel.StartContentManipulation(null);
            ChangeTracker.BeginTransaction();
            ChangeTracker.BeginOperation();
            Container.Resolve<ILayoutService>().Suspend();
            pivot = MoveBehaviour.GetLogicalBounds().GetPoint(new Vector2D(0.5, 0.5));
            MoveBehaviour.StartTransform();
            currentPoint = data.Position;
            // Shift wins over Ctrl, and either one overrides the configured AngleSnap, which in
            // turn overrides the snap service's angle; both of those are converted from degrees.
            if (data.ShiftPressed)
            {
                // 5deg snap
                actualSnap = Math.PI / 36.0;
            }
            else if (data.CtrlPressed)
            {
                // 45deg snap
                actualSnap = Math.PI / 4.0;
            }
            else if(this.AngleSnap!=0)
            {
                actualSnap = GeometryUtilities.ConvertToRadians(this.AngleSnap);
            }
            else
            {
                actualSnap = GeometryUtilities.ConvertToRadians(SnapService.SnapAngle);
            }
        }
        protected override void OnProceedOperation(MouseData data)
        {
            currentPoint = data.Position;
            // rotating
            var modelPoint = ViewModel.ToModel(data.Position);
            var startAngle = GeometryUtilities.ConvertToRadians(MoveBehaviour.GetLogicalBounds().Rotation);
            var angle = GetSnappedAngle((modelPoint - pivot).Angle);
            
            // Rotates by the difference from the current rotation, so the result is absolute: from
            // 30° toward a snapped target of 45°, the call rotates by 15°.
            MoveBehaviour.Rotate(pivot, angle - startAngle);
        }
        protected override void OnEndOperation(MouseData data)
        {
            MoveBehaviour.EndTransform();

            ChangeTracker.EndOperation();
            ChangeTracker.CommitTransaction();
            Container.Resolve<ILayoutService>().Resume();
            ViewModel.EndContentManipulation();
        }
        protected override void OnCancelOperation(MouseData data)
        {
            MoveBehaviour.EndTransform();
            ChangeTracker.EndOperation();
            ChangeTracker.RollbackTransaction();
            Container.Resolve<ILayoutService>().Resume();
            ViewModel.EndContentManipulation();
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            if (IsMoved)
            {
                var vPivot = ViewModel.ToView(pivot);
                // The arc runs from a reference ray 100 view units along X from the pivot to the
                // pointer, both in view coordinates.
                AdornerPainter.DrawAngle(context, ViewModel, vPivot, vPivot+new Vector2D(100,0), currentPoint, actualSnap);
            }
        }
    }
}
