/*
 * Settable start and end points of a line-shaped element.
 */
using Belrelio;

namespace Belrelio.Drawing
{
    public interface ILineElement
    {
        Vector2D StartPoint { get; set; }
        Vector2D EndPoint { get; set; }
    }
}
