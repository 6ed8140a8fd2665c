/*
 * Base for translators placed in front of an IDrawingContext. Each drawing call receives the inner
 * context as its first argument. By default every virtual method passes its other arguments
 * unchanged to the matching method on that context. A subclass overrides only the calls it alters,
 * and it can call the base method to draw through.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Declares no abstract members, so a subclass that overrides nothing draws exactly as the
    /// inner context would.
    /// </summary>
    public abstract class DrawingContextTranslator
    {
        public virtual void DrawRectangle(IDrawingContext innerDrawingContext, Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen)
        {
            innerDrawingContext.DrawRectangle(location, size, cornerRadius, fill, pen);
        }

        public virtual void DrawEllipse(IDrawingContext innerDrawingContext, Vector2D location, Vector2D size, FillPattern fill, Pen pen)
        {
            innerDrawingContext.DrawEllipse(location, size, fill, pen);
        }

        public virtual void DrawLine(IDrawingContext innerDrawingContext, Vector2D startPoint, Vector2D endPoint, Pen pen)
        {
            innerDrawingContext.DrawLine(startPoint, endPoint, pen);
        }

        public virtual void DrawPolygon(IDrawingContext innerDrawingContext, IEnumerable<Vector2D> points, FillPattern fill, Pen pen)
        {
            innerDrawingContext.DrawPolygon(points, fill, pen);
        }

        public virtual void DrawPolyline(IDrawingContext innerDrawingContext, IEnumerable<Vector2D> points, Pen pen)
        {
            innerDrawingContext.DrawPolyline(points, pen);
        }

        public virtual void DrawGeometry(IDrawingContext innerDrawingContext, DrawingGeometry geometry, FillPattern fill, Pen pen)
        {
            innerDrawingContext.DrawGeometry(geometry, fill, pen);
        }

        public virtual void DrawImage(IDrawingContext innerDrawingContext, ImageData image, Vector2D location, Vector2D size, PictureScaleMode mode)
        {
            innerDrawingContext.DrawImage(image, location, size, mode);
        }

        public virtual void DrawText(IDrawingContext innerDrawingContext, string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground)
        {
            innerDrawingContext.DrawText(text, bounds, vAlign, textAlign, font, textFill, textBackground);
        }

        /// <summary>
        /// Pivot and alignment arrive in the opposite order to the inner DrawText overload, which
        /// takes textAlign before textPivot. The call below swaps them, so an override that
        /// forwards directly must swap them too.
        /// </summary>
        public virtual void DrawText(IDrawingContext innerDrawingContext, string text, Vector2D position, Vector2D textPivot, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground)
        {
            innerDrawingContext.DrawText(text, position, textAlign, textPivot, font, textFill, textBackground);
        }
    }
}
