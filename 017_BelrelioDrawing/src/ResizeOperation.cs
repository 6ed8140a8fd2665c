/*
 * Resizes or moves one element through its logical, possibly rotated, bounds. Start suspends
 * layout, begins the transform and fixes the starting bounds and snap lines. Each Move adds an
 * incremental delta to a running total and recomputes the bounds from the starting ones. End hides
 * the snap adorners, ends the transform and resumes layout. With no resize point the element is
 * only shifted, without snapping; with one, the total is snapped and turned into a location and
 * size change that keeps the pivot in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Implements resizing to snaps and local resizing
    /// </summary>
    public class ResizeOperation
    {
        private readonly double sensitivity;
        private readonly ResizePoint resizePoint;
        private readonly bool keepAspect;
        private readonly IMoveBehaviour moveBehaviour;
        private readonly ISnapService snapService;
        private readonly ILayoutService layoutSerice;
        private readonly SnapAdornerManager snapAdornerManager;
        private LogicalBounds startBounds;
        private Vector2D deltaAccumulate;
        private SnapLine[] startSnapLines;

        public ResizeOperation(IDrawingElement element, IContainer container, System.Collections.Generic.IEnumerable<IDrawingElement> allElements, double sensitivity = 0, ResizePoint resizePoint = null, bool keepAspect = false)
        {
            this.sensitivity = sensitivity;
            this.resizePoint = resizePoint;
            this.keepAspect = keepAspect;
            this.moveBehaviour = container.Resolve<IMoveBehaviour>(element);
            this.snapAdornerManager = new SnapAdornerManager(container, element);
            this.snapService = container.Resolve<ISnapService>();
            this.snapService.NewSnapSession(SnapUtilities.GetOtherElementList(container, element, allElements));
            this.layoutSerice = container.Resolve<ILayoutService>();
        }

        public void Start()
        {
            this.layoutSerice.Suspend();
            this.moveBehaviour.StartTransform();

            startBounds = moveBehaviour.GetLogicalBounds();

            if (this.resizePoint != null)
            {
                Vector2D p = startBounds.GetPoint(this.resizePoint.ControlPoint);

                // Only the dragged handle's point takes part in snapping, along both axes.
                this.startSnapLines = new[]
                    {
                        new SnapLine(p, Direction.Horizontal, SnapLineKind.Edge),
                        new SnapLine(p, Direction.Vertical, SnapLineKind.Edge)
                    };
            }
            else
            {
                // Lines through the four edge midpoints.
                this.startSnapLines = new[]
                    {
                        new SnapLine(startBounds.GetCenterLeft(), Direction.Horizontal, SnapLineKind.Edge),
                        new SnapLine(startBounds.GetCenterRight(), Direction.Horizontal, SnapLineKind.Edge),
                        new SnapLine(startBounds.GetTopCenter(), Direction.Vertical, SnapLineKind.Edge),
                        new SnapLine(startBounds.GetBottomCenter(), Direction.Vertical, SnapLineKind.Edge)
                    };
            }

            this.deltaAccumulate = default( Vector2D);
        }

        public void Move(Vector2D delta)
        {
            // Deltas are incremental, and the total is always applied to startBounds, so each move
            // recomputes from the same starting bounds rather than from the last result.
            this.deltaAccumulate += delta;
            
            LogicalBounds bounds;
            if (this.resizePoint == null)
            {
                bounds = this.startBounds;
                bounds.Location += this.deltaAccumulate;
                moveBehaviour.SetLogicalBounds(bounds);

                snapAdornerManager.HideAdorners();
                return;
            }

            bounds = this.startBounds;
            SnapData snapData = snapService.Snap(this.startSnapLines, this.deltaAccumulate, this.sensitivity);

            snapAdornerManager.ShowAdorners(snapData);

            var d = snapData.ResultOffset;

            if (this.keepAspect)
            {
                if (this.resizePoint.Directions == new Vector2D(1, 1))
                {
                    // For a corner handle with keepAspect, this is the handle-to-pivot diagonal in
                    // view orientation, and the snapped offset is projected onto it using the
                    // larger axis ratio. For example, size (100,50) with a handle-to-pivot vector
                    // of (1,1) gives (100,50); an offset d of (20,5) then gives m = max(0.2, 0.1)
                    // = 0.2 and d = (20,10).
                    Vector2D vector = bounds.Size.MultiplyComponents(this.resizePoint.ControlPoint - this.resizePoint.PivotPoint);
                    vector = vector.Rotate(bounds.Rotation.ConvertToRadians());
                    // An axis component near zero gives no usable ratio, so only the other axis is used.
                    double m;
                    if (Math.Abs(vector.X) <= 0.000000001)
                        m = Math.Abs(vector.Y) <= 0.000000001 ? 0.0 : d.Y / vector.Y;
                    else if (Math.Abs(vector.Y) <= 0.000000001)
                        m = d.X / vector.X;
                    else
                        m = Math.Max(d.X / vector.X, d.Y / vector.Y);
                    d = vector * m;
                }
            }

            // Turns the offset back into the element's unrotated frame before the handle maths.
            var deltaSizeSnapped = d.Rotate(-bounds.Rotation.ConvertToRadians());
            
            // Dividing by the handle-to-pivot vector turns the offset into a size change, and
            // multiplying by the negated pivot gives the location shift that keeps the pivot
            // fixed. For example, control (0,0), pivot (1,1) and offset (-20,-10) give a size
            // change of (20,10) and a shift of (-20,-10).
            var dl = (deltaSizeSnapped.DivideComponents(this.resizePoint.ControlPoint - this.resizePoint.PivotPoint));
            var dp = dl.MultiplyComponents(-this.resizePoint.PivotPoint);

            // An axis the handle does not move is frozen. With keepAspect it is instead sized from
            // the other axis by the starting aspect and centred; for example, size (100,50) and a
            // height change of 10 give a width change of 20 and a shift of -10.
            if (this.resizePoint.Directions.X == 0.0)
            {
                dp.X = 0;
                dl.X = 0;
                if (this.keepAspect)
                {
                    // Skipped for near-zero height, where the ratio is undefined.
                    if (this.startBounds.Size.Y > 0.000000001)
                    {
                        var w = startBounds.Size.X / startBounds.Size.Y * dl.Y;
                        dp.X = -w / 2.0;
                        dl.X = w;
                    }
                }
            }
            
            if (this.resizePoint.Directions.Y == 0.0)
            {
                dp.Y = 0;
                dl.Y = 0;
                if (this.keepAspect)
                {
                    if (this.startBounds.Size.X > 0.000000001)
                    {
                        var h = startBounds.Size.Y / startBounds.Size.X * dl.X;
                        dp.Y = -h / 2.0;
                        dl.Y = h;
                    }
                }
            }

            // The shift is rotated back to view orientation before it moves the location.
            bounds.Location += dp.Rotate(bounds.Rotation.ConvertToRadians());
            bounds.Size += dl;
            
            moveBehaviour.SetLogicalBounds(bounds);
        }
        
        public void End()
        {
            snapAdornerManager.HideAdorners();

            this.moveBehaviour.EndTransform();

            this.layoutSerice.Resume();
        }
    }
}
