/*
 * Settable offset, scale, skew, rotation and pivot values; SvgShapeVisitor reads Element members
 * with these same names into data-transform and data-pivot attributes.
 */
namespace Belrelio.Animations
{
    public interface ISupportVisualTransform
    {
        double OffsetX { get; set; }

        double OffsetY { get; set; }

        double ScaleX { get; set; }

        double ScaleY { get; set; }

        double SkewX { get; set; }

        double SkewY { get; set; }

        double Rotation { get; set; }

        double PivotX { get; set; }

        double PivotY { get; set; }
    }
}
