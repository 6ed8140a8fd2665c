/*
 * Maps a hitch to and from logical bounds and applies affine transforms to it. Bounds are built
 * from AbsoluteWidth, Height and Rotation, and setting them writes center, width and rotation but
 * leaves height alone. A transform moves the two ends of the hitch's centre line and rebuilds
 * center, rotation and width from them.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [Transformer(typeof(FloorPlanHitch))]
    public class FloorPlanHitchTransformer : Transformer<FloorPlanHitch>
    {
        public override LogicalBounds GetLogicalBounds()
        {
            return new LogicalBounds(Element.LeftTopPoint, new Vector2D(Element.AbsoluteWidth, Element.Height), Element.Rotation);
        }

        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            Element.Center = newLogicalBounds.GetCenter();
            Element.AbsoluteWidth = newLogicalBounds.Size.X;
            Element.Rotation = newLogicalBounds.Rotation;
        }

        public override void ApplyAffineTransform(AffineTransform transform)
        {
            // The ends are the center plus or minus half the width along the rotation; e.g. center
            // (0,0), width 10 and rotation 90 give p1 (0,-5) and p2 (0,5).
            var oldPosition = Element.Center + new Vector2D(-Element.AbsoluteWidth / 2, 0).Rotate(GeometryUtilities.ConvertToRadians(Element.Rotation));
            var p1 = oldPosition;
            var p2 = Element.Center + new Vector2D(Element.AbsoluteWidth / 2, 0).Rotate(GeometryUtilities.ConvertToRadians(Element.Rotation));
            p1 = transform.Apply(p1);
            p2 = transform.Apply(p2);
            Element.Center = (p1 + p2) / 2;
            // Rotation becomes the direction from p1 to p2 in degrees and width their distance, so
            // a scale stretches the length while Height stays as it was.
            Element.Rotation = GeometryUtilities.ConvertToDegrees((p2 - p1).Angle);
            Element.AbsoluteWidth = (p1 - p2).Length;
        }
    }
}
