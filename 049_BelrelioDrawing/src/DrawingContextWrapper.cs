/*
 * Forwards every drawing, measuring, transform, opacity-layer and element call unchanged to the
 * IDrawingContext given at construction, so a subclass overrides only the calls it needs to
 * change. It keeps no state of its own, so paired calls such as StartTransform and EndTransform,
 * or StartOpacityLayer and EndOpacityLayer, reach the inner context in exactly the order the
 * caller makes them.
 */
namespace Belrelio.Drawing;

/// <summary>
/// where you can override where you want, leaving the rest of the implementation unchanged.
/// </summary>
public abstract class DrawingContextWrapper : IDrawingContext, ITextMeasure {
    /// <summary>
    /// The inner context is stored once and cannot be replaced later, because InnerContext has only
    /// a getter.
    /// </summary>
    public DrawingContextWrapper(IDrawingContext innerContext) {
        InnerContext = innerContext;
    }
    
    /// <summary>
    /// Every forwarding method reads this property, so a subclass can call it directly to draw
    /// through the inner context without going back through its own overrides.
    /// </summary>
    public IDrawingContext InnerContext { get; }

    public virtual void DrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen) {
        InnerContext.DrawEllipse(location, size, fill, pen);
    }

    public virtual void DrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen) {
        InnerContext.DrawGeometry(geometry, fill, pen);
    }

    public virtual void DrawImage(ImageData image, Vector2D location, Vector2D size) {
        InnerContext.DrawImage(image, location, size);
    }

    public virtual void DrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen) {
        InnerContext.DrawLine(startPoint, endPoint, pen);
    }
    
    public virtual void DrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen) {
        InnerContext.DrawRectangle(location, size, cornerRadius, fill, pen);
    }
    
    /// <summary>
    /// The optional textFormat is passed on as given, including null, so the inner context decides
    /// what a missing format means.
    /// </summary>
    public virtual void DrawText(string text, Vector2D position, TextAlign textAlign, Font font, FillPattern textFill, TextFormat textFormat = null) {
        InnerContext.DrawText(text, position, textAlign, font, textFill, textFormat);
    }

    public virtual void DrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, TextFormat textFormat = null) {
        InnerContext.DrawText(text, bounds, vAlign, textAlign, font, textFill, textFormat);
    }

    public virtual void EndOpacityLayer() {
        InnerContext.EndOpacityLayer();
    }

    public virtual void EndTransform() {
        InnerContext.EndTransform();
    }

    /// <summary>
    /// This method is not virtual, so a subclass cannot override image measuring; it always reaches
    /// the inner context.
    /// </summary>
    public ImageSize MeasureImage(ImageData image) {
        return InnerContext.MeasureImage(image);
    }
    public virtual Vector2D MeasureText(string text, Font font, TextFormat textFormat = null) {
        return InnerContext.MeasureText(text, font, textFormat);
    }

    public virtual Vector2D MeasureTextLine(string text, Font font, TextFormat textFormat = null) {
        return InnerContext.MeasureTextLine(text, font, textFormat);
    }

    /// <summary>
    /// The size argument is passed on to the inner measurement.
    /// </summary>
    public virtual Vector2D MeasureText(string text, Font font, Vector2D size, TextFormat textFormat = null) {
        // An override that changes a transform in StartTransform must undo the same change in
        // EndTransform, or later drawing on the inner context stays shifted.
        return InnerContext.MeasureText(text, font, size, textFormat);
    }

    public virtual void StartOpacityLayer(double opacity, Shadow shadow) {
        InnerContext.StartOpacityLayer(opacity, shadow);
    }

    public virtual void StartTransform(AffineTransform transform) {
        InnerContext.StartTransform(transform);
    }

    /// <summary>
    /// StartElement and EndElement are not virtual, so element markers always pass straight through
    /// to the inner context.
    /// </summary>
    public void StartElement(object element) {
        InnerContext.StartElement(element);
    }

    public void EndElement(object element) {
        InnerContext.EndElement(element);
    }
}
