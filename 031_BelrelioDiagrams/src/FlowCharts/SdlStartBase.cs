using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents the base class for SDL start shapes.
    /// </summary>
    public class SdlStartBase : TextBlockBase
    {
        /// <summary>
        /// Draws the content of the SDL start shape.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // The path starts at 1/6 of the width on the top edge and closes back there. The
            // straight top and bottom run between 1/6 and 5/6 of the width.
            DrawingPathGeometry geometry = new DrawingPathGeometry(Size.MultiplyComponents(1.0 / 6.0, 0.0), true, true);

            geometry.AddLine(Size.MultiplyComponents(5.0 / 6.0, 0.0));
            // Each side is drawn as two quadratic curves: one from the corner of the straight edge
            // to mid-height, with the box corner as the control point, and one back the other way.
            geometry.AddQuadraticBezier(Size.MultiplyComponents(1.0, 0.0), Size.MultiplyComponents(1.0, 0.5));
            geometry.AddQuadraticBezier(Size.MultiplyComponents(1.0, 1.0), Size.MultiplyComponents(5.0 / 6.0, 1.0));
            geometry.AddLine(Size.MultiplyComponents(1.0 / 6.0, 1.0));
            geometry.AddQuadraticBezier(Size.MultiplyComponents(0.0, 1.0), Size.MultiplyComponents(0.0, 0.5));
            geometry.AddQuadraticBezier(Size.MultiplyComponents(0.0, 0.0), Size.MultiplyComponents(1.0 / 6.0, 0.0));

            this.DrawGeometry(context, geometry);
            // These inner verticals join the ends of the straight edges and mark off the rounded
            // side caps.
            this.DrawLine(context, Size.MultiplyComponents(1.0 / 6.0, 0.0), Size.MultiplyComponents(1.0 / 6.0, 1.0));
            this.DrawLine(context, Size.MultiplyComponents(5.0 / 6.0, 0.0), Size.MultiplyComponents(5.0 / 6.0, 1.0));
        }

        /// <summary>
        /// Gets a Vector2D that represents a point on the SDL start.
        /// </summary>
        /// <param name="isLeft">Indicates whether the point is on the left side.</param>
        /// <param name="isTop">Indicates whether the point is on the top side.</param>
        /// <returns>A Vector2D that represents the point.</returns>
        protected Vector2D GetPoint(bool isLeft, bool isTop)
        {
            return Size.MultiplyComponents(isLeft ? 1.0 / 6.0 : 5.0 / 6.0, isTop ? 0.0 : 1.0);
        }

        /// <summary>
        /// Gets the curve point of the SDL start shape based on the specified orientation.
        /// </summary>
        /// <param name="isLeft">Indicates whether the point is on the left side.</param>
        /// <param name="isTop">Indicates whether the point is on the top side.</param>
        /// <returns>The curve point of the SDL start shape.</returns>
        protected Vector2D GetCurvePoint(bool isLeft, bool isTop)
        {
            // p1, p2 and p3 are the start, control and end points of the top-left corner curve.
            Vector2D p1 = Size.MultiplyComponents(1.0 / 6.0, 0.0);
            Vector2D p2 = Vector2D.Empty;
            Vector2D p3 = Size.MultiplyComponents(0.0, 0.5);

            // This is the quadratic Bezier at t = 0.5, weighted 1/4, 1/2, 1/4. For a 120 x 60
            // shape it gives (5, 7.5), which lies on the drawn curve.
            Vector2D p = 1.0 / 4.0 * p1 + 2.0 / 4.0 * p2 + 1.0 / 4.0 * p3;

            // The other corners are found by mirroring across the centre, since the four curves
            // are symmetric. For 120 x 60, right-bottom is (115, 52.5).
            if (!isLeft)
                p.X = Size.X - p.X;

            if (!isTop)
                p.Y = Size.Y - p.Y;

            return p;
        }
    }
}
