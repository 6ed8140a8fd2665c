/*
 * Describes a rectangle by a settable position, width and height.
 */
namespace Belrelio.Drawing
{
    public interface ISimpleRectangle
    {
        double X { get; set; }

        double Y { get; set; }

        double Width { get; set; }

        double Height { get; set; }
    }
}
