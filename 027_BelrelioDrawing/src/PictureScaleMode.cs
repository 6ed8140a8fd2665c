/*
 * Picture scale modes. Stretch and FillBounds alias Fill, PreserveAspectRatio aliases Uniform, and
 * None is 2.
 */
namespace Belrelio.Drawing
{
    public enum PictureScaleMode
    {
        Fill,
        Uniform,
        Stretch = Fill,
        FillBounds = Fill,
        PreserveAspectRatio = Uniform,
        None,
        Zoom
    }
}
