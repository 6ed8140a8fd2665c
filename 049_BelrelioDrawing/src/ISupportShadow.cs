/*
 * Element with a switchable shadow and the shadow's colour, offset, blur and opacity.
 */
namespace Belrelio.Drawing;

public interface ISupportShadow
{
    bool CastShadow { get; set; }
    Color ShadowColor { get; set; }
    Vector2D ShadowOffset { get; set; }
    double ShadowBlur { get; set; }
    double ShadowOpacity { get; set; }
}
