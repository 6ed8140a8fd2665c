/*
 * Draws a sun: a central ellipse surrounded by eight triangular rays. All radii are fractions of
 * the half-size on each axis, so a non-square shape gives an elliptical sun. R1 sets the disc's
 * radius, and the rays start just outside it and reach the shape's edge.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [StoredClass("Diagrams.Sun")]
    public class Sun : TextBlockBase
    {
        public static readonly AutomatedPropertyKey R1PropertyKey = new AutomatedPropertyKey();
        /// <summary>
        /// Besides redrawing, a change invalidates the layout through UpdateConnections, so
        /// attached connections follow.
        /// </summary>
        [AutomatedProperty(DefaultValue = 0.6, IsNotNull = true)]
        [UpdatesVisuals, UpdateConnections]
        public double R1
        {
            get
            {
                return (double)GetValue(R1PropertyKey);
            }
            set
            {
                SetValue(R1PropertyKey, value);
            }
        }

        /// <summary>
        /// Clamps the disc to 0.1 to 0.8. This keeps the ray base, 0.1 further out, within 0.9 of
        /// the edge.
        /// </summary>
        public double RelativeR1
        {
            get
            {
                return MathUtilities.Clamp(R1, 0.1, 0.8);
            }
            set
            {
                R1 = MathUtilities.Clamp(value, 0.1, 0.8);
            }
        }

        protected double R2
        {
            get
            {
                return RelativeR1 + 0.1;
            }
        }

        protected double R3
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Half the angular width of each ray's base, π/15, which is 12°.
        /// </summary>
        protected double Upsilon
        {
            get
            {
                return System.Math.PI / 15;
            }
        }

        /// <summary>
        /// Each point scales the unit-circle offset by v per axis, so rays follow the ellipse. The
        /// tip is at fraction R3 and the two base corners are at R2, at ±Upsilon around the angle.
        /// </summary>
        private void DrawTriangle(IDrawingContext context, Vector2D v, double angle)
        {
            Vector2D p0 = new Vector2D(v.X + v.X * System.Math.Cos(angle) * R3, v.Y + v.Y * System.Math.Sin(angle) * R3);
            Vector2D p1 = new Vector2D(v.X + v.X * System.Math.Cos(angle + Upsilon) * R2, v.Y + v.Y * System.Math.Sin(angle + Upsilon) * R2);
            Vector2D p2 = new Vector2D(v.X + v.X * System.Math.Cos(angle - Upsilon) * R2, v.Y + v.Y * System.Math.Sin(angle - Upsilon) * R2);
            this.DrawPolygon(context, new[] { p0, p1, p2 });
        }

        protected override void DrawContent(IDrawingContext context)
        {
            // For Size 200×100 with R1 0.6, the disc has radii 60 and 30. The ray bases sit at
            // radii 70 and 35, and the tips reach 100 and 50.
            Vector2D center = Size / 2;
            double absoluteR1X = center.X * RelativeR1;
            double absoluteR1Y = center.Y * RelativeR1;

            this.DrawEllipse(context, new Vector2D(center.X - absoluteR1X, center.Y - absoluteR1Y), new Vector2D(2 * absoluteR1X, 2 * absoluteR1Y));
            // Eight rays spaced π/4 apart, starting at angle 0.
            for (int i = 0; i < 8; i++)
            {
                DrawTriangle(context, center, System.Math.PI / 4 * i);
            }
        }
    }
}
