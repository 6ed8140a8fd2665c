/*
 * Supplies the bounds and the transform that a fill is laid out in.
 */
namespace Belrelio.Drawing;

public interface ISupportFillSpace
{
    Rectangle2D GetFillBounds();
    AffineTransform GetFillTransform();
}
