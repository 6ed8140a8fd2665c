/*
 * Returns an element's visual transform as an affine matrix on request.
 */
namespace Belrelio.Animations
{
    public interface IHasVisualTransform
    {
        AffineTransform GetVisualTransform();
    }
}
