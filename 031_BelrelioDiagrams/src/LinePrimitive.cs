/*
 * A straight line element drawn from StartPoint to EndPoint. Its bounding box also covers the
 * stroke width, because it is built from a rectangle rotated to the line's angle.
 */
using System;

namespace Belrelio.Diagrams
{
    [Belrelio.Serialization.StoredClass("Diagrams.Line")]
    public class LinePrimitive : LineElementBase
    {
        public override Rectangle2D GetBoundingBox()
        {
            var d = this.EndPoint - this.StartPoint;
            // A line shorter than 1e-9 has no usable direction to normalize, so it gets a
            // zero-size box at StartPoint.
            if (d.Length < 0.000000001)
                return new Rectangle2D(this.StartPoint, Vector2D.Empty);
            // v1 is StartPoint shifted half the stroke width along the line's perpendicular. The
            // rectangle of length d.Length and height StrokeWidth, rotated by the line's angle in
            // degrees, then straddles the line.
            var v1 = this.StartPoint + d.GetNormalized().Rotate(-Math.PI / 2) * this.StrokeWidth / 2;
            return new Belrelio.Drawing.LogicalBounds(v1, new Vector2D(d.Length, this.StrokeWidth), GeometryUtilities.ConvertToDegrees(d.Angle)).GetBoundingBox();
        }

        protected override void DrawContent(Belrelio.Drawing.IDrawingContext context)
        {
            this.DrawLine(context, this.StartPoint, this.EndPoint);
        }
    }
}
