using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    public abstract class BpmnGatewayBase : SquareTextBlockBase
    {
        protected double R
        {
            // Shrinks the half-size by 1/sqrt(2) so a circle fits inside the diamond, then by 0.8
            // for margin. For example, size 100 gives 50 / 1.414 × 0.8 ≈ 28.3.
            get { return System.Math.Min(Size.X, Size.Y) / 2 / System.Math.Sqrt(2) * 0.8; }
        }

        protected abstract void DrawImage(Drawing.IDrawingContext context);

        protected double InnerR
        {
            get { return R * 0.9; }
        }

        protected double Clearance
        {
            // At least 2 units, so double outlines stay apart on small gateways.
            get { return System.Math.Max(2, R * 0.1); }
        }

        /// <summary>
        /// Angles are in degrees, and -1 means "use InnerR". Because of that, a literal radius of
        /// -1 cannot be passed.
        /// </summary>
        protected Vector2D GetPoint(double angle, double radius = -1)
        {
            angle = GeometryUtilities.ConvertToRadians(angle);
            if (radius == -1)
                radius = InnerR;
            return new Vector2D(Size.X / 2 + radius * System.Math.Cos(angle), Size.Y / 2 + radius * System.Math.Sin(angle));
        }

        Vector2D[] GetPointArray(int count)
        {
            var result = new Vector2D[count];
            for (int i = 0; i < count; i++)
                result[i] = GetPoint(360 / count * i - 90, InnerR * 0.8);
                
            return result;
        }

        protected void DrawBorder(Drawing.IDrawingContext context)
        {
            double cx = Size.X / 2;
            double cy = Size.Y / 2;
            // Uses the smaller half-size, so on non-square sizes the diamond stays square and
            // centred.
            double r = System.Math.Min(cx, cy);
            Vector2D[] points = new Vector2D[4];
            points[0] = new Vector2D(cx - r, cy);
            points[1] = new Vector2D(cx, cy - r);
            points[2] = new Vector2D(cx + r, cy);
            points[3] = new Vector2D(cx, cy + r);

            this.DrawPolygon(context, points);
        }

        protected override void DrawContent(Drawing.IDrawingContext context)
        {
            DrawBorder(context);
            DrawImage(context);
        }

        protected void DrawDataBasedExclusive(IDrawingContext context)
        {
        }

        /// <summary>
        /// Twelve points alternating between an inner radius of 0.2 InnerR and spikes 7° either
        /// side of 90 ± angle and 270 ± angle. This forms an X-shaped star filled with Stroke.
        /// </summary>
        protected void DrawDataBasedExclusive2(IDrawingContext context, double angle = 30)
        {
            double r = InnerR;
            double ir = InnerR * 0.2;
            double dr = 7;
            this.DrawPolygon(context, new[]
                {
                    GetPoint(0, ir),
                    GetPoint(90 - angle - dr, r),
                    GetPoint(90 - angle + dr, r),
                    GetPoint(90, ir),
                    GetPoint(90 + angle - dr, r),
                    GetPoint(90 + angle + dr, r),

                    GetPoint(180, ir),
                    GetPoint(270 - angle - dr, r),
                    GetPoint(270 - angle + dr, r),
                    GetPoint(270, ir),
                    GetPoint(270 + angle - dr, r),
                    GetPoint(270 + angle + dr, r),
                }, Stroke);
        }

        protected void DrawEventBasedExclusive(IDrawingContext context)
        {
            Vector2D center = Size / 2;
            Vector2D r = new Vector2D(R, R);
            // Two concentric circles Clearance apart, with a pentagon inside.
            Vector2D cr = new Vector2D(R - Clearance, R - Clearance);

            this.DrawEllipse(context, center - r, r * 2);
            this.DrawEllipse(context, center - cr, cr * 2);
            this.DrawPolygon(context, GetPointArray(5));
        }

        Vector2D[] GetParallelGeometry()
        {
            double r = R * 0.2;
            // Arm length beyond the central square of half-width 0.2R, so the cross reaches R in
            // each direction.
            double dr = R - r;
            double cx = Size.X / 2;
            double cy = Size.Y / 2;
            return new[]
                {
                    new Vector2D(cx - r, cy - r - dr),
                    new Vector2D(cx + r, cy - r - dr),
                    new Vector2D(cx + r, cy - r),
                    new Vector2D(cx + r + dr, cy - r),
                    new Vector2D(cx + r + dr, cy + r),
                    new Vector2D(cx + r, cy + r),
                    new Vector2D(cx + r, cy + r + dr),
                    new Vector2D(cx - r, cy + r + dr),
                    new Vector2D(cx - r, cy + r),
                    new Vector2D(cx - r - dr, cy + r),
                    new Vector2D(cx - r - dr, cy - r),
                    new Vector2D(cx - r, cy - r),
                };
        }

        protected void DrawParallel(IDrawingContext context)
        {
            this.DrawPolygon(context, GetParallelGeometry(), Stroke);
        }

        protected void DrawInclusive(IDrawingContext context)
        {
            Vector2D center = Size / 2;
            Vector2D r = new Vector2D(R, R);
            Vector2D cr = new Vector2D(R - Clearance, R - Clearance);

            this.DrawEllipse(context, center - r, r * 2, Stroke);
            this.DrawEllipse(context, center - cr, cr * 2);
        }

        protected void DrawComplex(IDrawingContext context)
        {
            DrawParallel(context);
            // Overlays a 45° star on the plus sign to form an asterisk.
            DrawDataBasedExclusive2(context, 45);
        }

        protected void DrawExclusiveEventBased2(IDrawingContext context)
        {
            Vector2D center = Size / 2;
            Vector2D r = new Vector2D(R, R);

            this.DrawEllipse(context, center - r, r * 2);
            this.DrawPolygon(context, GetPointArray(5));
        }

        protected void DrawParallelEventBased2(IDrawingContext context)
        {
            this.DrawPolygon(context, GetParallelGeometry());
        }
    }
}
