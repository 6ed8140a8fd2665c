/*
 * Contract for any type that can return a DrawingGeometry through GetClipGeometry.
 */
namespace Belrelio.Drawing
{
    public interface IClipGeometry
    {
        DrawingGeometry GetClipGeometry();
    }
}
