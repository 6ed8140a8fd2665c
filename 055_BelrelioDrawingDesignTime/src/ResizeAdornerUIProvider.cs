/*
 * Resize handles have a 2.5 mm radius when Is2D is true and 1.5 mm otherwise.
 */
namespace Belrelio.Drawing.DesignTime
{
    [AdornerUIProvider(typeof(ResizeAdorner))]
    public class ResizeAdornerUIProvider : PointAdornerUIProviderBase<ResizeAdorner>
    {
        protected override float GetRadius(ResizeAdorner adorner)
        {
            return adorner.Is2D ? ToPixel(2.5) : ToPixel(1.5);
        }
    }
}
