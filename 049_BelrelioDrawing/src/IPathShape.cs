/*
 * Editable path model in which a shape owns figures, each figure owns points, and back links run
 * from point to figure to shape. The shape creates new figures and points, converts points between
 * external and internal coordinates, and builds geometry from them.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing;

public interface IPathShape : IDrawingElement
{
    IList<IPathShapeFigure> Figures { get; }
    IPathShapeFigure CreateFigure();
    IPathShapePoint CreatePoint();
    bool IsClosed { get; set; }
    Vector2D ToExternalPoint(Vector2D point);
    Vector2D ToInternalPoint(Vector2D point);
    DrawingGeometry CreateGeometry();
    void ResetTransform();
}

public interface IPathShapeFigure
{
    IList<IPathShapePoint> Points { get; }
    IPathShape Shape { get; }
}

public interface IPathShapePoint
{
    PathPointMode Mode { get; set; }
    Vector2D Position { get; set; }
    Vector2D PreviousControlOffset { get; set; }
    Vector2D NextControlOffset { get; set; }
    IPathShapeFigure Figure { get; }
    IPathShapePoint Clone();
}
