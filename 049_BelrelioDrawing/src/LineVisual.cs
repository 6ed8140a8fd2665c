/*
 * A straight segment between two points, drawn with a pen and no fill, so both hit tests check
 * nearness to the segment.
 */
namespace Belrelio.Drawing
{
    public sealed class LineVisual : LineVisualBase
    {
        public LineVisual(Vector2D startPoint, Vector2D endPoint, Pen pen)
            : base(pen)
        {
            this.StartPoint = startPoint;
            this.EndPoint = endPoint;
        }

        public Vector2D StartPoint
        {
            get;
        }

        public Vector2D EndPoint
        {
            get;
        }

        public override void Draw(IDrawingContext context)
        {
            context.DrawLine(this.StartPoint, this.EndPoint, this.Pen);
        }

        public override void Visit(IVisualVisitor visitor)
        {
            visitor.Visit(this);
        }

        protected override Rectangle2D GetBoundingBoxCore(IHitTestContext context)
        {
            // EndPoint - StartPoint is negative on any axis where the line runs backwards, e.g.
            // (5,5) to (1,9) gives size (-4,4), and the rectangle goes through
            // GetPositiveRectangle before it is returned.
            return new Rectangle2D(this.StartPoint, this.EndPoint - this.StartPoint).GetPositiveRectangle();
        }

        public override bool HitTest(Vector2D point, double tolerance, IHitTestContext context)
        {
            return GeometryUtilities.IsPointOnLine(this.StartPoint, this.EndPoint, point, tolerance);
        }

        public override bool HitTestStroke(Vector2D point, double tolerance, IHitTestContext context)
        {
            // A line has no interior, so the stroke test is the same as the plain one.
            return this.HitTest(point, tolerance, context);
        }
    }
}
