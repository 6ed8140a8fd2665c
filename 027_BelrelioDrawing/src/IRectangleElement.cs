/*
 * Settable location and size of a rectangle-shaped element.
 */
using Belrelio;

namespace Belrelio.Drawing
{
    public interface IRectangleElement
    {
        Vector2D Location { get; set; }
        Vector2D Size { get; set; }
    }
}
