/*
 * Resizes an element, or translates it when no resize point is given, from a drag. Start captures
 * the starting bounds and the snap lines through the dragged control point. Each Move adds its
 * delta to a running total and rebuilds the bounds from the starting bounds, so the result does
 * not drift from earlier steps. End hides the guides and ends the transform.
 */
namespace Belrelio.Drawing
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class ResizeOperation
    {
        private readonly double sensitivity;

        private readonly ResizePoint resizePoint;

        private readonly bool keepAspect;

        private readonly IMoveBehaviour moveBehaviour;

        private readonly ISnapService snapService;

        private readonly SnapAdornerManager snapAdornerManager;

        private LogicalBounds startBounds;

        private Vector2D deltaAccumulate;

        private SnapLine[] startSnapLines;

        /// <summary>
        /// A null resizePoint selects plain translation. KeepAspect holds proportions for corner
        /// handles, and for edge handles through the scaling of the other axis.
        /// </summary>
        public ResizeOperation(IDrawingElement element, IContainer container, IEnumerable<IDrawingElement> allElements, double sensitivity = 0, ResizePoint resizePoint = null, bool keepAspect = false)
        {
            this.sensitivity = sensitivity;
            this.resizePoint = resizePoint;
            this.keepAspect = keepAspect;
            this.moveBehaviour = container.Resolve<IMoveBehaviour>(element);
            this.snapAdornerManager = new SnapAdornerManager(container, element);
            this.snapService = container.Resolve<ISnapService>();
            this.snapService.NewSnapSession(SnapUtilities.GetOtherElementList(container, element, allElements));
        }

        public void Start()
        {
            this.moveBehaviour.StartTransform();
            this.startBounds = this.moveBehaviour.GetLogicalBounds();

            // Only the control point's horizontal and vertical lines are snapped, so snapping
            // aligns the dragged handle rather than the whole shape.
            if (this.resizePoint != null)
            {
                var control = this.startBounds.GetPoint(this.resizePoint.ControlPoint);
                this.startSnapLines = new SnapLine[2];
                this.startSnapLines[0] = new SnapLine(control, Direction.Horizontal, SnapLineKind.Edge);
                this.startSnapLines[1] = new SnapLine(control, Direction.Vertical, SnapLineKind.Edge);
            }
            else
            {
                this.startSnapLines = new SnapLine[4];
                this.startSnapLines[0] = new SnapLine(this.startBounds.GetCenterLeft(), Direction.Horizontal, SnapLineKind.Edge);
                this.startSnapLines[1] = new SnapLine(this.startBounds.GetCenterRight(), Direction.Horizontal, SnapLineKind.Edge);
                this.startSnapLines[2] = new SnapLine(this.startBounds.GetTopCenter(), Direction.Vertical, SnapLineKind.Edge);
                this.startSnapLines[3] = new SnapLine(this.startBounds.GetBottomCenter(), Direction.Vertical, SnapLineKind.Edge);
            }

            this.deltaAccumulate = default(Vector2D);
        }

        public void Move(Vector2D delta)
        {
            // Move receives incremental deltas, and the running sum is what gets applied to the
            // starting bounds.
            this.deltaAccumulate += delta;
            if (this.resizePoint == null)
            {
                // Translation applies no snapping and hides any guides left from an earlier snap.
                var bounds = this.startBounds;
                bounds.Location += this.deltaAccumulate;
                this.moveBehaviour.SetLogicalBounds(bounds);
                this.snapAdornerManager.HideAdorners(null);
            }
            else
            {
                var bounds = this.startBounds;
                var snapData = this.snapService.Snap(this.startSnapLines, this.deltaAccumulate, this.sensitivity);
                this.snapAdornerManager.ShowAdorners(snapData);
                var delt = snapData.ResultOffset;
                // Corner handles with aspect locking project the drag onto the pivot-to-control
                // vector. For size 100x50, a difference of (1,1) and a snapped delta of (10,20), v
                // is (100,50) and p = max(0.1,0.4) = 0.4, so delt becomes (40,20) and the 2:1
                // ratio is kept.
                if (this.keepAspect && this.resizePoint.Directions == new Vector2D(1, 1))
                {
                    var size = bounds.Size;
                    var v = size.MultiplyComponents(this.resizePoint.ControlPoint - this.resizePoint.PivotPoint);
                    v = v.Rotate(bounds.Rotation.ConvertToRadians());
                    // An axis component near zero gives no usable ratio, so only the other axis is used.
                    double p;
                    // An axis component near zero cannot give a ratio, so only the other axis is
                    // used; if both are near zero, p is 0 and the drag has no effect.
                    if (Math.Abs(v.X) <= 1e-9)
                        p = Math.Abs(v.Y) <= 1e-9 ? 0 : delt.Y / v.Y;
                    else if (Math.Abs(v.Y) <= 1e-9)
                        p = delt.X / v.X;
                    else
                        p = Math.Max(delt.X / v.X, delt.Y / v.Y);
                    delt = v * p;
                }

                // The delta is rotated back into the element's unrotated frame, because size and
                // handle offsets are measured along the element's own axes.
                var deltaRotated = delt.Rotate(-bounds.Rotation.ConvertToRadians());
                // Dividing by control minus pivot turns the drag into a size change, and
                // multiplying by the negative pivot shifts the location so the pivot stays put.
                // With control (1,1) and pivot (0,0), the size grows by the delta and the location
                // does not move. With pivot (0.5,0.5), the size grows by twice the delta and the
                // location moves back by one delta.
                var deltaRatio = deltaRotated.DivideComponents(this.resizePoint.ControlPoint - this.resizePoint.PivotPoint);
                var moveDelta = deltaRatio.MultiplyComponents(-this.resizePoint.PivotPoint);

                // An edge handle with no X direction overwrites whatever the division produced for
                // X. With aspect locking, the width instead follows the height change scaled by
                // the start width over height: for 200x100, a height change of 10 gives a width
                // change of 20 and a shift of -10, so the width grows about the centre.
                if (this.resizePoint.Directions.X == 0)
                {
                    moveDelta.X = 0;
                    deltaRatio.X = 0;
                    if (this.keepAspect)
                    {
                        if (this.startBounds.Size.Y > 1e-9)
                        {
                            var k = this.startBounds.Size.X / this.startBounds.Size.Y;
                            var f = k * deltaRatio.Y;
                            moveDelta.X = -f / 2;
                            deltaRatio.X = f;
                        }
                    }
                }

                if (this.resizePoint.Directions.Y == 0)
                {
                    moveDelta.Y = 0;
                    deltaRatio.Y = 0;
                    if (this.keepAspect)
                    {
                        if (this.startBounds.Size.X > 1e-9)
                        {
                            var k = this.startBounds.Size.Y / this.startBounds.Size.X;
                            var f = k * deltaRatio.X;
                            moveDelta.Y = -f / 2;
                            deltaRatio.Y = f;
                        }
                    }
                }

                // The location shift is rotated forward into model coordinates, which undoes the
                // rotation applied to the delta above.
                bounds.Location += moveDelta.Rotate(bounds.Rotation.ConvertToRadians());
                bounds.Size += deltaRatio;
                this.moveBehaviour.SetLogicalBounds(bounds);
            }
        }

        public void End()
        {
            this.snapAdornerManager.HideAdorners(null);
            this.moveBehaviour.EndTransform();
        }
    }
}
