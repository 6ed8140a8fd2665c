using Belrelio;
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Drawing context translator wrapper.
    /// </summary>
    public class DrawingContextTranslatorWrapper : IDrawingContext
    {
        /// <summary>
        /// Gets the inner drawing context.
        /// </summary>
        public IDrawingContext InnerDrawingContext { get; private set; }

        /// <summary>
        /// Gets the translator.
        /// </summary>
        public DrawingContextTranslator Translator { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DrawingContextTranslatorWrapper"/> class.
        /// </summary>
        /// <param name="innerDrawingContext">Inner drawing context.</param>
        /// <param name="translator">Translator.</param>
        public DrawingContextTranslatorWrapper(IDrawingContext innerDrawingContext, DrawingContextTranslator translator)
        {
            // Both references are stored as given, with no null check. A null value fails only
            // when the first call reaches it.
            this.InnerDrawingContext = innerDrawingContext;
            this.Translator = translator;
        }


        #region IDrawingContext implementation

        /// <summary>
        /// Draws the rectangle.
        /// </summary>
        /// <param name="location">Location.</param>
        /// <param name="size">Size.</param>
        /// <param name="cornerRadius">Corner radius.</param>
        /// <param name="fill">Fill.</param>
        /// <param name="pen">Pen.</param>
        public void DrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen)
        {
            Translator.DrawRectangle(InnerDrawingContext, location, size, cornerRadius, fill, pen);
        }

        /// <summary>
        /// Draws the ellipse.
        /// </summary>
        /// <param name="location">Location.</param>
        /// <param name="size">Size.</param>
        /// <param name="fill">Fill.</param>
        /// <param name="pen">Pen.</param>
        public void DrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen)
        {
            Translator.DrawEllipse(InnerDrawingContext, location, size, fill, pen);
        }

        /// <summary>
        /// Draws the line.
        /// </summary>
        /// <param name="startPoint">Start point.</param>
        /// <param name="endPoint">End point.</param>
        /// <param name="pen">Pen.</param>
        public void DrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen)
        {
            Translator.DrawLine(InnerDrawingContext, startPoint, endPoint, pen);
        }

        /// <summary>
        /// Draws the polygon.
        /// </summary>
        /// <param name="points">Points.</param>
        /// <param name="fill">Fill.</param>
        /// <param name="pen">Pen.</param>
        public void DrawPolygon(IEnumerable<Vector2D> points, FillPattern fill, Pen pen)
        {
            Translator.DrawPolygon(InnerDrawingContext, points, fill, pen);
        }

        /// <summary>
        /// Draws the polyline.
        /// </summary>
        /// <param name="points">Points.</param>
        /// <param name="pen">Pen.</param>
        public void DrawPolyline(IEnumerable<Vector2D> points, Pen pen)
        {
            Translator.DrawPolyline(InnerDrawingContext, points, pen);
        }

        /// <summary>
        /// Draws the geometry.
        /// </summary>
        /// <param name="geometry">Geometry.</param>
        /// <param name="fill">Fill.</param>
        /// <param name="pen">Pen.</param>
        public void DrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen)
        {
            Translator.DrawGeometry(InnerDrawingContext, geometry, fill, pen);
        }

        /// <summary>
        /// Draws the image.
        /// </summary>
        /// <param name="image">Image.</param>
        /// <param name="location">Location.</param>
        /// <param name="size">Size.</param>
        /// <param name="mode">Mode.</param>
        public void DrawImage(ImageData image, Vector2D location, Vector2D size, PictureScaleMode mode)
        {
            Translator.DrawImage(InnerDrawingContext, image, location, size, mode);
        }

        /// <summary>
        /// Draws the text.
        /// </summary>
        /// <param name="text">Text.</param>
        /// <param name="bounds">Bounds.</param>
        /// <param name="vAlign">V align.</param>
        /// <param name="textAlign">Text align.</param>
        /// <param name="font">Font.</param>
        /// <param name="textFill">Text fill.</param>
        /// <param name="textBackground">Text background.</param>
        public void DrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground)
        {
            Translator.DrawText(InnerDrawingContext, text, bounds, vAlign, textAlign, font, textFill, textBackground);
        }

        /// <summary>
        /// Draws the text.
        /// </summary>
        /// <param name="text">Text.</param>
        /// <param name="position">Position.</param>
        /// <param name="textPivot">Text pivot.</param>
        /// <param name="textAlign">Text align.</param>
        /// <param name="font">Font.</param>
        /// <param name="textFill">Text fill.</param>
        /// <param name="textBackground">Text background.</param>
        public void DrawText(string text, Vector2D position, Vector2D textPivot, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground)
        {
            Translator.DrawText(InnerDrawingContext, text, position, textPivot, textAlign, font, textFill, textBackground);
        }

        /// <summary>
        /// Draws the direct.
        /// </summary>
        /// <returns>The direct.</returns>
        /// <param name="objectToInsert">Object to insert.</param>
        public object DrawDirect(Func<object> objectToInsert)
        {
            // Direct insertions skip the translator, so anything drawn this way is not scaled or
            // otherwise translated.
            return InnerDrawingContext.DrawDirect(objectToInsert);
        }

        /// <summary>
        /// Pushs the transform.
        /// </summary>
        /// <param name="transform">Transform.</param>
        public void PushTransform(AffineTransform transform)
        {
            // Transform, opacity, translator and pop calls go straight to the inner context. The
            // translator held here is never replaced, so a pushed translator acts only inside the
            // inner context.
            InnerDrawingContext.PushTransform(transform);
        }

        /// <summary>
        /// Pushs the opacity.
        /// </summary>
        /// <param name="opacity">Opacity.</param>
        public void PushOpacity(double opacity)
        {
            InnerDrawingContext.PushOpacity(opacity);
        }

        /// <summary>
        /// Pushs the translator.
        /// </summary>
        /// <param name="translator">Translator.</param>
        public void PushTranslator(DrawingContextTranslator translator)
        {
            // Pushing here does not change which translator this wrapper forwards draw calls to.
            InnerDrawingContext.PushTranslator(translator);
        }

        /// <summary>
        /// Pop this instance.
        /// </summary>
        public void Pop()
        {
            // Pop is forwarded to the inner context, so push and pop must stay balanced there.
            InnerDrawingContext.Pop();
        }

        #endregion
    }
}
