/*
 * Top-level composite with bounds, grid spacing, snap and show-grid flags, and a current layer.
 */
namespace Belrelio.Drawing;

public interface IRootDrawingElement : ICompositeDrawingElement
{
    Rectangle2D Bounds { get; }
    double GridSpacing { get; }
    bool SnapToGrid { get; }
    bool ShowGrid { get; }
    ILayer CurrentLayer { get; }
}
