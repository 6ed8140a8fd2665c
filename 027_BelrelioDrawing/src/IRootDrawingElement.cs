/*
 * Root composite element that adds overall bounds, grid spacing and a snap-to-grid flag.
 */
using Belrelio;

namespace Belrelio.Drawing
{
    public interface IRootDrawingElement : ICompositeDrawingElement
    {
        Rectangle2D Bounds { get; }
        double GridSpacing { get; }
        bool SnapToGrid { get; }
    }
}
