/*
 * Draws a handle just outside the selected keyframes, before the earliest when atStart is set or
 * after the latest otherwise, and starts a TimelineChangeTempoOperation for the same side when
 * dragged.
 */
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    public class TimelineChangeTempoAdorner : TimelineAdorner
    {
        /// <summary>
        /// Horizontal gap between the handle and the outermost keyframe, also used as the handle's
        /// y; passed to the operation so it can remove the gap from the pointer.
        /// </summary>
        private const double offset = 25.0;
        private readonly bool atStart;

        public TimelineChangeTempoAdorner(IContainer container, bool atStart)
            : base(container)
        {
            this.atStart = atStart;
        }

        public override Vector2D Point
        {
            get { throw new System.NotSupportedException(); }
            set { throw new System.NotSupportedException(); }
        }

        public override Vector2D ViewPoint
        {
            get
            {
                if (this.atStart)
                {
                    // Needs at least one selected KeyFrame, since Min on an empty sequence throws.
                    // Example: if the earliest time maps to x 200, the handle sits at (175, 25).
                    var time = this.SelectionService.Selection.OfType<KeyFrame>().Min(k=>k.Time);
                    return new Vector2D(this.ViewModel.GetTimeX(time) - offset, offset);
                }
                else
                {
                    var time = this.SelectionService.Selection.OfType<KeyFrame>().Max(k => k.Time);
                    return new Vector2D(this.ViewModel.GetTimeX(time) + offset, offset);
                }
            }
            set { throw new System.NotSupportedException(); }
        }

        protected override Color GetColor()
        {
            return Color.BlueViolet;
        }

        protected override double GetRadius()
        {
            return 8.0;
        }

        protected override OperationHandle CreateOperation(MouseData data)
        {
            return new TimelineChangeTempoOperation(this.Container, this.atStart, offset);
        }

        private DrawingPathGeometry markGeometry;

        protected override void DrawMark(IDrawingContext context, double r, FillPattern fill, Pen pen)
        {
            // Built once per adorner, which works because atStart is readonly: a triangle with its
            // upright edge at x 7 and tip at x -7 points left on the start side, and is mirrored
            // on the end side.
            if (this.markGeometry == null)
            {
                if (this.atStart)
                {
                    this.markGeometry = new DrawingPathGeometry(new Vector2D(7.0, -10.0));
                    this.markGeometry.AddLine(new Vector2D(7.0, 10.0));
                    this.markGeometry.AddLine(new Vector2D(-7.0, 0.0));
                }
                else
                {
                    this.markGeometry = new DrawingPathGeometry(new Vector2D(-7.0, -10.0));
                    this.markGeometry.AddLine(new Vector2D(-7.0, 10.0));
                    this.markGeometry.AddLine(new Vector2D(7.0, 0.0));
                }
            }

            // The geometry is in local coordinates, so it is translated to ViewPoint only for this
            // draw.
            context.StartTransform(AffineTransform.CreateTranslateTransform(this.ViewPoint));
            context.DrawGeometry(this.markGeometry, fill, pen);
            context.EndTransform();
        }
    }
}
