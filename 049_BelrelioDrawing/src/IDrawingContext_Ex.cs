/*
 * Adds an opacity layer clipped to a given geometry to the drawing context.
 */
namespace Belrelio.Drawing;

public interface IDrawingContext_Ex : IDrawingContext
{
    void StartOpacityLayer(double opacity, Shadow shadow, DrawingGeometry clipGeometry);
}
