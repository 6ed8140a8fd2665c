/*
 * Rendering target for rectangles, ellipses, lines, geometry, text and images, which also measures
 * text through ITextMeasure. Element scopes, transforms and opacity layers are opened by a Start
 * call and closed by the matching End call.
 */
using Belrelio;

namespace Belrelio.Drawing;

public interface IDrawingContext : ITextMeasure
{
    /// <summary>
    /// Start and End calls bracket one element's drawing.
    /// </summary>
    void StartElement(object element);
    void EndElement(object element);
    void DrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen);
    void DrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen);
    void DrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen);
    void DrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen);
    void DrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, TextFormat format = default);
    void DrawText(string text, Vector2D position, TextAlign textAlign, Font font, FillPattern textFill, TextFormat format = default);
    void DrawImage(ImageData image, Vector2D location, Vector2D size);
    /// <summary>
    /// EndTransform takes no argument, so it closes the transform opened most recently.
    /// </summary>
    void StartTransform(AffineTransform transform);
    void EndTransform();
    void StartOpacityLayer(double opacity, Shadow shadow);
    void EndOpacityLayer();
}
