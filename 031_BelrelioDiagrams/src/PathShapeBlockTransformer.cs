/*
 * Applies move, rotate, flip and general affine transforms to a path shape block by composing each
 * onto its Transform. Logical bounds are delegated to the element itself.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

[Transformer(typeof(PathShapeBlock))]
public class PathShapeBlockTransformer : Transformer<PathShapeBlock>
{
    public override void ApplyAffineTransform(AffineTransform transform)
    {
        Element.Transform *= transform;
    }

    public override LogicalBounds GetLogicalBounds()
    {
        return Element.GetLogicalBounds();
    }

    public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
    {
        Element.SetLogicalBounds(newLogicalBounds);
    }

    public override void Move(Vector2D delta)
    {
        Element.Transform *= AffineTransform.CreateTranslateTransform(delta);
    }
    public override void Rotate(Vector2D pivot, double angle)
    {
        Element.Transform *= AffineTransform.CreateRotateTransform(pivot, angle);
        // The angle arrives in radians and Rotation is kept in degrees, so π/2 adds 90. This keeps
        // the stored angle in step with the composed transform.
        Element.Rotation += GeometryUtilities.ConvertToDegrees(angle);
    }
    public override void Flip(Direction direction)
    {
        var center = Element.GetBoundingBox().Center;
        // Flips about the bounding-box center: translate the center to the origin, scale by the
        // vector built from direction, then translate back.
        var t = AffineTransform.CreateTranslateTransform(-center) *
            AffineTransform.CreateScaleTransform(new Vector2D(direction, -1, 1)) *
            AffineTransform.CreateTranslateTransform(center);
        Element.Transform *= t;
    }
}
