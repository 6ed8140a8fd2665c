using System.Collections.Generic;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Snapping of points, sizes and lines. NewSnapSession sets the elements that Snap works
    /// against.
    /// </summary>
    public interface ISnapService
    {
        Vector2D SnapPoint(Vector2D point);
        Vector2D SnapSize(Vector2D size);

        void NewSnapSession(IEnumerable<IDrawingElement> elements);
        SnapData Snap(IEnumerable<SnapLine> snapLines, Vector2D offset, double sensitivity);

        MeasureUnit DrawingMeasureUnit { get; }

        double Scale { get; }

        double SnapAngle { get; }
        bool DynamicGrid { get; }
    }
}
