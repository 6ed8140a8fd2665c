/*
 * Drives one drag of an element's bounds through its IMoveBehaviour, either moving the element or
 * resizing it from a handle. The constructor opens a snap session against the other elements.
 * Start suspends layout, begins the transform and records the starting bounds and snap lines. Each
 * Move recomputes the bounds from the start plus the total drag rather than incrementally. End
 * closes the transform and resumes layout, so Start and End must bracket the Move calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing
{
    public class ResizeTransaction
    {
        readonly double sensitivity;
        readonly ResizePoint resizePoint;
        readonly bool keepAspect;
        readonly IMoveBehaviour moveBehaviour;
        readonly ISnapService snapService;
        readonly ILayoutService layoutSerice;
        readonly DrawingViewModel view;

        /// <summary>
        /// Bounds captured at Start; every Move derives its result from these, so earlier snapping
        /// does not accumulate.
        /// </summary>
        LogicalBounds startBounds;
        Vector2D deltaAccumulate;
        SnapLine[] startSnapLines;
        SnapData snapData;

        public ResizeTransaction(IDrawingElement element, IContainer container, IEnumerable<IDrawingElement> allElements, double sensitivity = 0d, ResizePoint resizePoint = null, bool keepAspect = false)
        {
            this.sensitivity = sensitivity;
            this.resizePoint = resizePoint;
            this.keepAspect = keepAspect;

            this.moveBehaviour = container.Resolve<IMoveBehaviour>(element);
            this.view = container.Resolve<IViewService>().ViewModel;

            this.snapService = container.Resolve<ISnapService>();
            this.snapService.NewSnapSession(SnapUtilities.GetOtherElementList(container, element, allElements));

            this.layoutSerice = container.Resolve<ILayoutService>();
        }

        public void Start()
        {
            layoutSerice.Suspend();
            moveBehaviour.StartTransform();

            startBounds = moveBehaviour.GetLogicalBounds();

            // A handle drag snaps only the handle position on both axes; a whole-element move gets
            // lines at the four edge midpoints.
            if (resizePoint != null)
            {
                var current = startBounds.GetPoint(resizePoint.ControlPoint);
                startSnapLines = new[] {
                    new SnapLine(current, Direction.X, SnapLineKind.Edge),
                    new SnapLine(current, Direction.Y, SnapLineKind.Edge),
                };
            }
            else
            {
                startSnapLines = new[]
                {
                    new SnapLine(startBounds.GetCenterLeft(), Direction.X, SnapLineKind.Edge),
                    new SnapLine(startBounds.GetCenterRight(), Direction.X, SnapLineKind.Edge),
                    new SnapLine(startBounds.GetTopCenter(), Direction.Y, SnapLineKind.Edge),
                    new SnapLine(startBounds.GetBottomCenter(), Direction.Y, SnapLineKind.Edge)
                };
            }
            deltaAccumulate = new Vector2D();
        }

        public void Move(Vector2D delta)
        {
            deltaAccumulate += delta;

            // A plain move shifts the starting location by the total drag, without snapping.
            if (resizePoint == null)
            {
                var target = startBounds;
                target.Location += deltaAccumulate;
                moveBehaviour.SetLogicalBounds(target);
                return;
            }

            var bounds = startBounds;
            
            // The snapped total drag comes back as ResultOffset; the snap data is kept for the
            // hints that DrawOverlay draws.
            snapData = snapService.Snap(startSnapLines, deltaAccumulate, sensitivity);

            Vector2D offset = snapData.ResultOffset;

            if (keepAspect && resizePoint.Directions == new Vector2D(1, 1))
            {
                // move dragging the corner while keepAspect on
                // we need to override delta by the intersection of two lines directed by both axes
                var start = bounds.Size.MultiplyComponents(resizePoint.ControlPoint - resizePoint.PivotPoint);

                start = start.Rotate(GeometryUtilities.ConvertToRadians(bounds.Rotation));

                // Scales the pivot-to-handle vector so the offset stays on its diagonal, using the
                // larger of the two ratios. Example: size 100x50, handle (1,1), pivot (0,0) and no
                // rotation give start (100,50); an offset of (20,5) gives s = max(0.2, 0.1) = 0.2
                // and offset (20,10). A near-zero axis is left out of the ratio.
                var s = 1.0;
                if (Math.Abs(start.X) > GeometryUtilities.Epsilon && Math.Abs(start.Y) > GeometryUtilities.Epsilon)
                    s = Math.Max(offset.X / start.X, offset.Y / start.Y);
                else if (Math.Abs(start.X) > GeometryUtilities.Epsilon)
                    s = offset.X / start.X;
                else if (Math.Abs(start.Y) > GeometryUtilities.Epsilon)
                    s = offset.Y / start.Y;

                offset = start * s;
            }
            
            var unrotatedOffset = offset.Rotate(GeometryUtilities.ConvertToRadians(-bounds.Rotation));

            // The offset, taken in the unrotated frame, is divided by the handle's distance from
            // the pivot in size units. Example: handle (0,0), pivot (1,1) and offset (-20,-10)
            // give sizeDelta (20,10) and locationDelta (-20,-10), so the box grows up and left
            // while its far corner stays put.
            Vector2D sizeDelta = unrotatedOffset.DivideComponents(resizePoint.ControlPoint - resizePoint.PivotPoint);

            var locationDelta = sizeDelta.MultiplyComponents(-resizePoint.PivotPoint);


            // A handle that does not move along X keeps the width and left edge, and the quotient
            // for that axis is discarded. With keepAspect, the width follows the height change and
            // is split evenly on both sides. Example: 100x50 bounds with 10 of height growth give
            // 20 of width growth and a left shift of 10.
            if (resizePoint.Directions.X == 0)
            {
                locationDelta.X = 0;
                sizeDelta.X = 0;
                if (keepAspect)
                {
                    if(startBounds.Size.Y>GeometryUtilities.Epsilon)
                    {
                        var sx = startBounds.Size.X / startBounds.Size.Y * sizeDelta.Y;
                        locationDelta.X = -sx / 2;
                        sizeDelta.X = sx;
                    }
                }
            }

            // The same rule applies to Y, with the height following the width change.
            if (resizePoint.Directions.Y == 0)
            {
                locationDelta.Y = 0;
                sizeDelta.Y = 0;
                if (keepAspect)
                {
                    if (startBounds.Size.X > GeometryUtilities.Epsilon)
                    {
                        var sy = startBounds.Size.Y / startBounds.Size.X * sizeDelta.X;
                        locationDelta.Y = -sy / 2;
                        sizeDelta.Y = sy;
                    }
                }
            }

            // The location change is rotated back into model space because it was computed in the
            // element's own frame.
            bounds.Location += locationDelta.Rotate(GeometryUtilities.ConvertToRadians(bounds.Rotation));
            bounds.Size += sizeDelta;
            moveBehaviour.SetLogicalBounds(bounds);
        }

        /// <summary>
        /// Must follow Start, pairing its StartTransform and Suspend calls.
        /// </summary>
        public void End()
        {
            moveBehaviour.EndTransform();
            layoutSerice.Resume();
        }

        public void DrawOverlay(IDrawingContext context)
        {
            // Draws the size label for the current bounds and the hints from the latest snap
            // result.
            AdornerPainter.DrawSize(context, view, snapService.DrawingMeasureUnit, snapService.Scale, moveBehaviour.GetLogicalBounds());
            AdornerPainter.DrawSnapHints(context, view, snapData);
        }
    }
}
