/*
 * Turns a mouse stroke into a Beziergon. MouseDown opens a change transaction and adds a live
 * FreeHand preview. MouseMove grows or adjusts the preview's points. MouseUp either swaps the
 * preview for a smoothed Beziergon and commits, or rolls everything back. The FreeHand and
 * Creating state carry the stroke between these handlers. The NextTool, if set, takes over after a
 * shape is made or when Escape is pressed.
 */
using Belrelio.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Belrelio.Diagrams
{
    public class BeziergonFreeHandTool : ManipulationTool
    {
        /// <summary>
        /// A new point is committed once the cursor is more than this far from the second-to-last
        /// point.
        /// </summary>
        private const double MinimumPointDistance = 30;
        /// <summary>
        /// A finished curve whose first and last points are closer than this is closed.
        /// </summary>
        private const double MinimumDistanceForClosing = 15;
        /// <summary>
        /// Sieve never merges points this far or farther from the segment's start.
        /// </summary>
        private const double MaximumPointDistance = 200;
        /// <summary>
        /// Turn threshold of 22.5°, used both while drawing and when sieving.
        /// </summary>
        private const double MaximumPointAngle = System.Math.PI / 8;

        public BeziergonFreeHandTool(IContainer container, Tool nextTool = null)
            : base(container)
        {
            this.NextTool = nextTool;
        }

        public Tool NextTool { get; private set; }

        protected FreeHand FreeHand { get; private set; }

        protected bool Creating { get; private set; }

        private bool multiAdd;

        public override void MouseDown(MouseData data)
        {
            Creating = true;
            // With Ctrl held, the tool stays active after the shape is made.
            this.multiAdd = data.CtrlPressed;
            // The transaction wraps the preview's addition, so a rollback in MouseUp or on Escape
            // removes the preview as well.
            ChangeTracker.BeginTransaction();
            this.FreeHand = new FreeHand();
            this.FreeHand.StyleName = "Normal";
            this.FreeHand.Points.Add(new FreeHandPoint
            {
                Position = ViewSurface.View.ToModel(data.Position)
            });
            ViewSurface.View.GetRootElement().Elements.Add(this.FreeHand);
            ChangeTracker.BeginOperation();
        }

        public override void MouseMove(MouseData data)
        {
            if (Creating)
            {
                var p = ViewSurface.View.ToModel(data.Position);

                // The first point stays fixed; a second point is appended only after the cursor
                // moves more than 30 away.
                if (this.FreeHand.Points.Count == 1)
                {
                    if ((this.FreeHand.Points[this.FreeHand.Points.Count - 1].Position - p).Length > MinimumPointDistance)
                    {
                        this.FreeHand.Points.Add(new FreeHandPoint
                        {
                            Position = p
                        });
                    }
                }
                else
                {
                    bool add = false;

                    // p1 is the second-to-last point, because the last point is the floating one
                    // that follows the cursor.
                    Vector2D p1 = this.FreeHand.Points[this.FreeHand.Points.Count - 2].Position;

                    if (this.FreeHand.Points.Count >= 3)
                    {
                        Vector2D p0 = this.FreeHand.Points[this.FreeHand.Points.Count - 3].Position;

                        // A sharp turn commits a point early: π minus the angle for p0, p1, p must
                        // exceed π/8, and the cursor must be more than 10 from p1.
                        add |= (System.Math.PI - GeometryUtilities.GetAngleBy3Points(p0, p1, p)) > MaximumPointAngle && (p - p1).Length > 10;
                    }

                    add |= (p - p1).Length > MinimumPointDistance;

                    if (add)
                    {
                        this.FreeHand.Points.Add(new FreeHandPoint
                        {
                            Position = p
                        });
                    }
                    else
                    {
                        // Otherwise the floating last point is replaced so it tracks the cursor.
                        this.FreeHand.Points[this.FreeHand.Points.Count - 1] = new FreeHandPoint
                        {
                            Position = p
                        };
                    }
                }
            }
        }

        public override void MouseUp(MouseData data)
        {
            if (Creating)
            {
                Creating = false;
                ChangeTracker.EndOperation();

                // A stroke with only its first point makes no shape, and the transaction is rolled
                // back.
                if (this.FreeHand.Points.Count > 1)
                {
                    var beziergon = CreateBeziergonFromFreeHand(this.FreeHand);

                    // The preview is swapped for the Beziergon inside the same transaction before
                    // it is committed.
                    ViewSurface.View.GetRootElement().Elements.Remove(this.FreeHand);
                    ViewSurface.View.GetRootElement().Elements.Add(beziergon);

                    ChangeTracker.CommitTransaction();

                    SelectionService.Select(beziergon);

                    if (this.NextTool != null && !this.multiAdd)
                    {
                        Container.Resolve<IViewService>().Tool = this.NextTool;
                    }
                }
                else
                {
                    ChangeTracker.RollbackTransaction();
                }
            }
        }

        public override void KeyDown(KeyboardData data)
        {
            // Escape only cancels and switches tools when a NextTool exists; otherwise it goes to
            // the base handler.
            if (data.Key == Key.Escape && this.NextTool != null)
            {
                if (Creating)
                {
                    Creating = false;
                    ChangeTracker.EndOperation();
                    ChangeTracker.RollbackTransaction();
                }
                Container.Resolve<IViewService>().Tool = this.NextTool;
            }
            else
            {
                base.KeyDown(data);
            }
        }

        public override void SwitchOn()
        {
            base.SwitchOn();
            this.ViewSurface.SetCursor(CursorStyles.DrawNew, this);
        }

        /// <summary>
        /// Sieves the points twice, then fits a spline through them. Each cubic segment's control
        /// points are copied as displacements: the first is relative to the previous point and the
        /// second to the new end point.
        /// </summary>
        private Beziergon CreateBeziergonFromFreeHand(FreeHand freeHand)
        {
            var pts = freeHand.Points.Select(p => p.Position).ToList();
            pts = Sieve(pts);
            pts = Sieve(pts);


            var path = DrawingUtilities.BuildSplineCrossPoints(pts.ToArray());

            var beziergon = new Beziergon();
            beziergon.Points.Add(new BeziergonPoint() { Position = path.StartPoint });

            foreach (var s in path.Segments)
            {
                var bs = s as DrawingCubicBezierSegment;

                beziergon.Points[beziergon.Points.Count - 1].NextControlPointDisplacement =
                    bs.ControlPoint1 - beziergon.Points[beziergon.Points.Count - 1].Position;

                beziergon.Points.Add(new BeziergonPoint
                {
                    Position = bs.EndPoint,
                    PreviousControlPointDisplacement = bs.ControlPoint2 - bs.EndPoint
                });
            }

            // The count check keeps at least one point after the last point is removed.
            if ((beziergon.Points[0].Position - beziergon.Points.Last().Position).Length < MinimumDistanceForClosing
                && beziergon.Points.Count > 1)
            {
                // The removed last point's incoming control point moves to the first point, so the
                // closing segment keeps its shape.
                beziergon.Points[0].PreviousControlPointDisplacement = beziergon.Points.Last().PreviousControlPointDisplacement;
                beziergon.Points.RemoveAt(beziergon.Points.Count - 1);
                beziergon.IsClosed = true;
            }

            return beziergon;
        }

        /// <summary>
        /// Greedy thinning. From point i, j advances while the path bends by less than π/8, stays
        /// within 200 of ps[i], and keeps moving away from it. Then ps[j] is kept and the scan
        /// restarts from j. The first and last points are always kept, and the list must not be
        /// empty.
        /// </summary>
        private List<Vector2D> Sieve(List<Vector2D> ps)
        {
            List<Vector2D> res = new List<Vector2D>();
            res.Add(ps[0]);
            int i = 0;
            while (i < ps.Count - 1)
            {
                int j = i + 1;
                for (int idx = i + 2; idx < ps.Count; idx++)
                {
                    if ((System.Math.PI - GeometryUtilities.GetAngleBy3Points(ps[i], ps[j], ps[idx])) >= MaximumPointAngle)
                        break;
                    if ((ps[i] - ps[idx]).Length >= MaximumPointDistance)
                        break;
                    if ((ps[i] - ps[idx]).Length <= (ps[i] - ps[idx - 1]).Length)
                        break;
                    j = idx;
                }
                res.Add(ps[j]);
                i = j;
            }
            return res;
        }
    }
}
