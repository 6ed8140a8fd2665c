/*
 * Adapts the IDrawingContext and ITextMeasure interfaces to a smaller set of protected Own*
 * primitives that a concrete renderer implements. Each public drawing call forwards to one Own*
 * counterpart and fills in values the interface leaves out, while every measuring call goes to the
 * ITextMeasure given at construction. Transforms and opacity layers share a single pop primitive,
 * so a subclass keeps one stack and callers must close them in the reverse order they opened them.
 * The class is marked Obsolete.
 */
using System;
using System.Collections.Generic;
using Belrelio;

namespace Belrelio.Drawing
{
    [Obsolete]
    public abstract class DrawingContextBase : IDrawingContext, ITextMeasure
    {
        /// <summary>
        /// The measurer is stored as given; if it is null, construction still succeeds but every
        /// Measure* call below throws NullReferenceException.
        /// </summary>
        public DrawingContextBase(ITextMeasure textMeasure)
        {
            this.TextMeasure = textMeasure;
        }

        public ITextMeasure TextMeasure
        {
            get;
            private set;
        }

        /// <summary>
        /// Primitives a renderer must implement; each public wrapper below calls just one of them.
        /// </summary>
        protected abstract void OwnDrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen);
        protected abstract void OwnDrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen);
        protected abstract void OwnDrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen);
        protected abstract void OwnDrawPolygon(IEnumerable<Vector2D> points, FillPattern fill, Pen pen);
        protected abstract void OwnDrawPolyline(IEnumerable<Vector2D> points, Pen pen);
        protected abstract void OwnDrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen);
        protected abstract void OwnDrawImage(ImageData image, Vector2D location, Vector2D size, PictureScaleMode mode);
        protected abstract void OwnDrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground, TextFormat textFormat);
        /// <summary>
        /// Point-anchored text primitive; this class always passes Vector2D.Empty as textPivot and
        /// null as textBackground.
        /// </summary>
        protected abstract void OwnDrawText(string text, Vector2D position, Vector2D textPivot, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground, TextFormat textFormat);
        protected abstract object OwnDrawDirect(Func<object> objectToInsert);
        protected abstract void OwnPushTransform(AffineTransform transform);
        protected abstract void OwnPushOpacity(double opacity);
        /// <summary>
        /// Ends whichever of OwnPushTransform or OwnPushOpacity was pushed most recently.
        /// </summary>
        protected abstract void OwnPop();

        public void DrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen)
        {
            this.OwnDrawRectangle(location, size, cornerRadius, fill, pen);
        }

        public void DrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen)
        {
            this.OwnDrawEllipse(location, size, fill, pen);
        }

        public void DrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen)
        {
            this.OwnDrawLine(startPoint, endPoint, pen);
        }

        public void DrawPolygon(IEnumerable<Vector2D> points, FillPattern fill, Pen pen)
        {
            this.OwnDrawPolygon(points, fill, pen);
        }

        public void DrawPolyline(IEnumerable<Vector2D> points, Pen pen)
        {
            this.OwnDrawPolyline(points, pen);
        }

        public void DrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen)
        {
            this.OwnDrawGeometry(geometry, fill, pen);
        }

        public void DrawImage(ImageData image, Vector2D location, Vector2D size)
        {
            // The interface overload carries no scale mode, so images always go through as
            // PictureScaleMode.Fill; uniform fitting is worked out beforehand by
            // DrawingContextExtensions.DrawImage.
            this.OwnDrawImage(image, location, size, PictureScaleMode.Fill);
        }

        public void DrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, TextFormat textFormat = null)
        {
            // No background is forwarded; the DrawText extension paints a text background as a
            // separate rectangle before making this call.
            this.OwnDrawText(text, bounds, vAlign, textAlign, font, textFill, null, textFormat);
        }

        public void DrawText(string text, Vector2D position, TextAlign textAlign, Font font, FillPattern textFill, TextFormat textFormat = null)
        {
            this.OwnDrawText(text, position, Vector2D.Empty, textAlign, font, textFill, null, textFormat);
        }

        public void StartTransform(AffineTransform transform)
        {
            this.OwnPushTransform(transform);
        }

        public void EndTransform()
        {
            // EndTransform and EndOpacityLayer pop the same stack, so pairs must nest, e.g.
            // StartTransform, StartOpacityLayer, EndOpacityLayer, EndTransform.
            this.OwnPop();
        }

        public void StartOpacityLayer(double opacity, Shadow shadow)
        {
            this.OwnPushOpacity(opacity);
        }

        public void EndOpacityLayer()
        {
            this.OwnPop();
        }

        /// <summary>
        /// All four measure methods pass straight through to TextMeasure; the Own* primitives are
        /// never asked for sizes.
        /// </summary>
        public Vector2D MeasureText(string text, Font font, TextFormat textFormat = null)
        {
            return this.TextMeasure.MeasureText(text, font, textFormat);
        }

        public Vector2D MeasureText(string text, Font font, Vector2D size, TextFormat textFormat = null)
        {
            return this.TextMeasure.MeasureText(text, font, size, textFormat);
        }

        public Vector2D MeasureTextLine(string text, Font font, TextFormat textFormat = null)
        {
            return this.TextMeasure.MeasureTextLine(text, font, textFormat);
        }

        public ImageSize MeasureImage(ImageData image)
        {
            return this.TextMeasure.MeasureImage(image);
        }

        public void StartElement(object element)
        {
        }

        public void EndElement(object element)
        {
        }
    }
}
