/*
 * Draws one circle at ViewPoint and hit-tests against the same scaled radius. A press asks the
 * subclass for an operation, which then receives every move, release or cancel and draws the
 * overlay. A release or cancel drops that operation.
 */
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    /// <summary>
    /// A single round grab point that hands the drag to an operation created on press.
    /// </summary>
    public abstract class OperationPointAdorner : Adorner
    {
        /// <summary>
        /// The pen and fills are built on the first Draw, so GetColor is read only once per
        /// adorner.
        /// </summary>
        private Pen pen;
        private FillPattern normalFill;
        private FillPattern highlightFill;
        private FillPattern pressedFill;
        private OperationHandle operation;

        public OperationPointAdorner(IContainer container)
            : base(container)
        {
        }

        public abstract Vector2D Point { get; set; }

        public virtual Vector2D ViewPoint
        {
            get { return ViewModel.ToView(Point); }
            // A write maps the view position back to model coordinates and stores it through
            // Point.
            set { Point = ViewModel.ToModel(value); }
        }

        protected abstract Color GetColor();

        protected abstract double GetRadius();

        protected abstract OperationHandle CreateOperation(MouseData data);

        protected virtual void DrawMark(IDrawingContext context, double r, FillPattern fill, Pen pen)
        {
            context.DrawEllipse(ViewPoint - new Vector2D(r, r), new Vector2D(r * 2, r * 2), fill, pen);
        }

        public override void Draw(IDrawingContext context)
        {
            if (normalFill == null)
            {
                var color = GetColor();
                // Alpha 200, 240 and 255 give the normal, pointer-over and pressed states of the
                // same color.
                normalFill = new SolidFill(Color.FromArgb(200, color.R, color.G, color.B));
                highlightFill = new SolidFill(Color.FromArgb(240, color.R, color.G, color.B));
                pressedFill = new SolidFill(Color.FromArgb(255, color.R, color.G, color.B));
                pen = new Pen(new SolidFill(Color.White));
            }
            // The radius is in view units: a radius of 8 at adorner scale 1.5 draws a circle of
            // radius 12.
            double r = GetRadius() * ViewModel.DrawingView.AdornerScale;
            DrawMark(context, r, IsPressed ? pressedFill : (IsPointerOver ? highlightFill : normalFill), pen);
        }

        public override bool HitTest(Vector2D point)
        {
            // The test is strictly less than the radius, so a point exactly on the edge misses.
            return (ViewPoint - point).Length < GetRadius() * ViewModel.DrawingView.AdornerScale;
        }

        protected override void OnPointerDown(MouseData data)
        {
            operation = CreateOperation(data);
            // CreateOperation may return null, and then the press and all later pointer events do
            // nothing.
            if (operation != null)
            {
                operation.PointerDown(data);
            }
        }

        protected override void OnPointerMove(MouseData data)
        {
            if (operation != null)
            {
                operation.PointerMove(data);
            }
        }

        protected override void OnPointerUp(MouseData data)
        {
            if (operation != null)
            {
                operation.PointerUp(data);
                // Clearing the operation stops its overlay and lets the next press start a new
                // operation.
                operation = null;
            }
        }

        protected override void OnPointerCancel(MouseData data)
        {
            if (operation != null)
            {
                operation.PointerCancel(data);
                operation = null;
            }
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            if (operation != null)
            {
                operation.DrawOverlay(context);
            }
        }
    }
}
