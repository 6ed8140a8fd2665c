/*
 * An element described by a settable location and size.
 */
namespace Belrelio.Drawing;

public interface IRectangleElement
{
    Vector2D Location { get; set; }
    Vector2D Size { get; set; }
}
