/*
 * A root element describing a page: size, margins, infinite or growable extent, grid and
 * background colours, and an Update call.
 */
namespace Belrelio.Drawing;

public interface IPage : IRootDrawingElement
{
    bool IsInfinite { get; }
    bool CanGrow { get; }
    bool ShowMargins { get; }
    Margins Margins { get; }
    Vector2D PageSize { get; }
    Color GridColor { get; }
    Color BackgroundColor { get; }
    void Update();
}
