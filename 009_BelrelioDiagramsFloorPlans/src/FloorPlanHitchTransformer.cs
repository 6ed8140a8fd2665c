/*
 * Maps a hitch onto the framework's logical bounds and back. The hitch is held as a center, an
 * absolute width, a height and a rotation in degrees. Affine transforms are applied by moving the
 * hitch's two end points. Neither SetLogicalBounds nor ApplyAffineTransform changes Height, so
 * only length, position and angle follow edits.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    using Drawing;

    [Transformer(typeof(FloorPlanHitch))]
    public class FloorPlanHitchTransformer : Transformer<FloorPlanHitch>
    {
        #region Overrides of Transformer

        public override LogicalBounds GetLogicalBounds()
        {
            // The bounds are built from the left-top point, the absolute width by the height, and
            // the rotation.
            return new LogicalBounds(Element.LeftTopPoint, new Vector2D(Element.AbsoluteWidth, Element.Height), Element.Rotation);
        }

        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            // Size.Y from the new bounds is not used.
            Element.Center = newLogicalBounds.GetCenter();
            Element.AbsoluteWidth = newLogicalBounds.Size.X;
            Element.Rotation = newLogicalBounds.Rotation;
        }

        public override void ApplyAffineTransform(AffineTransform transform)
        {
            // The end points lie half a width on each side of the center along the rotated x-axis.
            // For example, center (5,5), width 4 and rotation 0 give (3,5) and (7,5).
            Vector2D begin = Element.Center + new Vector2D(-(Element.AbsoluteWidth / 2), 0).Rotate(GeometryUtilities.ConvertToRadians(Element.Rotation)),
                     end = Element.Center + new Vector2D(+(Element.AbsoluteWidth / 2), 0).Rotate(GeometryUtilities.ConvertToRadians(Element.Rotation));

            begin = transform.Apply(begin);
            end = transform.Apply(end);

            // Scaling the example ends by 2 gives (6,10) and (14,10), which yields center (10,10),
            // rotation 0 and width 8.
            Element.Center = (begin + end) / 2;
            Element.Rotation = GeometryUtilities.ConvertToDegrees((end - begin).Angle);
            Element.AbsoluteWidth = (begin - end).Length;
        }
        #endregion
    }
}
