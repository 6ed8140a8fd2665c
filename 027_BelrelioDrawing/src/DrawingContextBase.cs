namespace Belrelio.Drawing
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The drawing context.
    /// </summary>
    public abstract class DrawingContextBase : IDrawingContext
    {
        /// <summary>
        /// The translator stack.
        /// </summary>
        private readonly Stack<bool> isTranslator = new Stack<bool>();

        /// <summary>
        /// The own.
        /// </summary>
        private bool own;

        /// <summary>
        /// The translator.
        /// </summary>
        private DrawingContextTranslatorWrapper translator;

        /// <summary>
        /// Draws the rectangle.
        /// </summary>
        /// <param name="location">The location.</param>
        /// <param name="size">The size.</param>
        /// <param name="cornerRadius">The corner radius.</param>
        /// <param name="fill">Pattern fill.</param>
        /// <param name="pen">The pen.</param>
        public void DrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen)
        {
            // own is set while a call is routed through the translator chain, so when the
            // translator calls back into this context the call draws directly instead of looping
            // back into the translators.
            if (this.own || this.translator == null)
            {
                this.OwnDrawRectangle(location, size, cornerRadius, fill, pen);
            }
            else
            {
                // own is not reset if the translator throws, so later calls would skip the
                // translators; every Draw method has this same pattern.
                this.own = true;
                this.translator.DrawRectangle(location, size, cornerRadius, fill, pen);
                this.own = false;
            }
        }

        /// <summary>
        /// Draws the ellipse.
        /// </summary>
        /// <param name="location">The location.</param>
        /// <param name="size">The size.</param>
        /// <param name="fill">Pattern fill.</param>
        /// <param name="pen">The pen.</param>
        public void DrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen)
        {
            if (this.own || this.translator == null)
            {
                this.OwnDrawEllipse(location, size, fill, pen);
            }
            else
            {
                this.own = true;
                this.translator.DrawEllipse(location, size, fill, pen);
                this.own = false;
            }
        }
        /// <summary>
        /// Draws the line.
        /// </summary>
        /// <param name="startPoint">The start point.</param>
        /// <param name="endPoint">The end point.</param>
        /// <param name="pen">The pen.</param>
        public void DrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen)
        {
            if (this.own || this.translator == null)
            {
                this.OwnDrawLine(startPoint, endPoint, pen);
            }
            else
            {
                this.own = true;
                this.translator.DrawLine(startPoint, endPoint, pen);
                this.own = false;
            }
        }
        /// <summary>
        /// Draws the polygon.
        /// </summary>
        /// <param name="points">The points.</param>
        /// <param name="fill">Fill pattern.</param>
        /// <param name="pen">The pen.</param>
        public void DrawPolygon(IEnumerable<Vector2D> points, FillPattern fill, Pen pen)
        {
            if (this.own || this.translator == null)
            {
                this.OwnDrawPolygon(points, fill, pen);
            }
            else
            {
                this.own = true;
                this.translator.DrawPolygon(points, fill, pen);
                this.own = false;
            }
        }

        /// <summary>
        /// Draws the polyline.
        /// </summary>
        /// <param name="points">Points.</param>
        /// <param name="pen">The pen.</param>
        public void DrawPolyline(IEnumerable<Vector2D> points, Pen pen)
        {
            if (this.own || this.translator == null)
            {
                this.OwnDrawPolyline(points, pen);
            }
            else
            {
                this.own = true;
                this.translator.DrawPolyline(points, pen);
                this.own = false;
            }
        }

        /// <summary>
        /// Draws the geometry.
        /// </summary>
        /// <param name="geometry">The geometry.</param>
        /// <param name="fill">Pattern fill.</param>
        /// <param name="pen">The pen.</param>
        public void DrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen)
        {
            if (this.own || this.translator == null)
            {
                this.OwnDrawGeometry(geometry, fill, pen);
            }
            else
            {
                this.own = true;
                this.translator.DrawGeometry(geometry, fill, pen);
                this.own = false;
            }
        }

        /// <summary>
        /// Draws the image.
        /// </summary>
        /// <param name="image">The image data.</param>
        /// <param name="location">The location.</param>
        /// <param name="size">The size.</param>
        /// <param name="mode">The mode.</param>
        public void DrawImage(ImageData image, Vector2D location, Vector2D size, PictureScaleMode mode)
        {
            if (this.own || this.translator == null)
            {
                this.OwnDrawImage(image, location, size, mode);
            }
            else
            {
                this.own = true;
                this.translator.DrawImage(image, location, size, mode);
                this.own = false;
            }
        }

        /// <summary>
        /// Draws the text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="bounds">The bounds.</param>
        /// <param name="vAlign">The vertical alignment.</param>
        /// <param name="textAlign">The text alignment.</param>
        /// <param name="font">The font.</param>
        /// <param name="textFill">The text fill pattern.</param>
        /// <param name="textBackground">The text background fill pattern.</param>
        public void DrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground)
        {
            if (this.own || this.translator == null)
            {
                this.OwnDrawText(text, bounds, vAlign, textAlign, font, textFill, textBackground);
            }
            else
            {
                this.own = true;
                this.translator.DrawText(text, bounds, vAlign, textAlign, font, textFill, textBackground);
                this.own = false;
            }
        }
        
        /// <summary>
        /// Draws the text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="position">The position.</param>
        /// <param name="textPivot">The text pivot.</param>
        /// <param name="textAlign">The text alignment.</param>
        /// <param name="font">The font.</param>
        /// <param name="textFill">The text fill pattern.</param>
        /// <param name="textBackground">The text background fill pattern.</param>
        public void DrawText(string text, Vector2D position, Vector2D textPivot, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground)
        {
            if (this.own || this.translator == null)
            {
                this.OwnDrawText(text, position, textPivot, textAlign, font, textFill, textBackground);
            }
            else
            {
                this.own = true;
                this.translator.DrawText(text, position, textPivot, textAlign, font, textFill, textBackground);
                this.own = false;
            }
        }

        /// <summary>
        /// Draws the object directly.
        /// </summary>
        /// <param name="objectToInsert">The object to insert.</param>
        /// <returns>Value.</returns>
        public object DrawDirect(Func<object> objectToInsert)
        {
            // Direct drawing never goes through translators.
            return this.OwnDrawDirect(objectToInsert);
        }

        /// <summary>
        /// Pushes the transform.
        /// </summary>
        /// <param name="transform">The transform.</param>
        public void PushTransform(AffineTransform transform)
        {
            // Each push records what kind of entry it was, so Pop knows whether to remove a
            // translator or to call OwnPop.
            this.isTranslator.Push(false);

            this.OwnPushTransform(transform);
        }

        /// <summary>
        /// Pushes the transform.
        /// </summary>
        /// <param name="opacity">The opacity value.</param>
        public void PushOpacity(double opacity)
        {
            this.isTranslator.Push(false);

            this.OwnPushOpacity(opacity);
        }

        /// <summary>
        /// Pushes the translator.
        /// </summary>
        /// <param name="newTranslator">The new translator.</param>
        public void PushTranslator(DrawingContextTranslator newTranslator)
        {
            // Translators share the stack with transforms and opacity, so pushes and pops must
            // stay strictly nested.
            this.isTranslator.Push(true);

            if (this.translator == null)
            {
                // The first wrapper wraps this context; each later one wraps the previous wrapper,
                // forming a chain whose innermost element is this context.
                this.translator = new DrawingContextTranslatorWrapper(this, newTranslator);
            }
            else
            {
                this.translator = new DrawingContextTranslatorWrapper(this.translator, newTranslator);
            }
        }

        /// <summary>
        /// Pops this instance.
        /// </summary>
        public void Pop()
        {
            // Popping with no matching push throws InvalidOperationException from the empty stack.
            if (this.isTranslator.Pop())
            {
                // When the innermost wrapper is removed the chain is empty, so drawing goes
                // straight to the Own methods again.
                if (this.translator.InnerDrawingContext == this)
                {
                    this.translator = null;
                }
                else
                {
                    // Otherwise the chain drops back to the previous wrapper, undoing the last
                    // PushTranslator.
                    this.translator = this.translator.InnerDrawingContext as DrawingContextTranslatorWrapper;
                }
            }
            else
            {
                this.OwnPop();
            }
        }

        /// <summary>
        /// Draws the rectangle.
        /// </summary>
        /// <param name="location">The location.</param>
        /// <param name="size">The size.</param>
        /// <param name="cornerRadius">The corner radius.</param>
        /// <param name="fill">Pattern fill.</param>
        /// <param name="pen">The pen.</param>
        protected abstract void OwnDrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen);

        /// <summary>
        /// Draws the ellipse.
        /// </summary>
        /// <param name="location">The location.</param>
        /// <param name="size">The size.</param>
        /// <param name="fill">Pattern fill.</param>
        /// <param name="pen">The pen.</param>
        protected abstract void OwnDrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen);       

        /// <summary>
        /// Draws the line.
        /// </summary>
        /// <param name="startPoint">The start point.</param>
        /// <param name="endPoint">The end point.</param>
        /// <param name="pen">The pen.</param>
        protected abstract void OwnDrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen);

        /// <summary>
        /// Draws the polygon.
        /// </summary>
        /// <param name="points">The points.</param>
        /// <param name="fill">Fill pattern.</param>
        /// <param name="pen">The pen.</param>
        protected abstract void OwnDrawPolygon(IEnumerable<Vector2D> points, FillPattern fill, Pen pen);

        /// <summary>
        /// Draws the polyline.
        /// </summary>
        /// <param name="points">Points.</param>
        /// <param name="pen">The pen.</param>
        protected abstract void OwnDrawPolyline(IEnumerable<Vector2D> points, Pen pen);

        /// <summary>
        /// Draws the geometry.
        /// </summary>
        /// <param name="geometry">The geometry.</param>
        /// <param name="fill">Pattern fill.</param>
        /// <param name="pen">The pen.</param>
        protected abstract void OwnDrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen);

        /// <summary>
        /// Draws the image.
        /// </summary>
        /// <param name="image">The image data.</param>
        /// <param name="location">The location.</param>
        /// <param name="size">The size.</param>
        /// <param name="mode">The mode.</param>
        protected abstract void OwnDrawImage(ImageData image, Vector2D location, Vector2D size, PictureScaleMode mode);

        /// <summary>
        /// Draws the text.
        /// </summary>
        /// <param name="text">The text to draw.</param>
        /// <param name="bounds">The bounds.</param>
        /// <param name="vAlign">The vertical alignment.</param>
        /// <param name="textAlign">The text alignment.</param>
        /// <param name="font">The font.</param>
        /// <param name="textFill">The text fill pattern.</param>
        /// <param name="textBackground">The text background fill pattern.</param>
        protected abstract void OwnDrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground);

        /// <summary>
        /// Draws the text.
        /// </summary>
        /// <param name="text">The text to draw.</param>
        /// <param name="position">The position to draw.</param>
        /// <param name="textPivot">The text pivoting point.</param>
        /// <param name="textAlign">The text alignment.</param>
        /// <param name="font">The font.</param>
        /// <param name="textFill">The text fill pattern.</param>
        /// <param name="textBackground">The text background fill pattern.</param>
        protected abstract void OwnDrawText(string text, Vector2D position, Vector2D textPivot, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground);

        /// <summary>
        /// Draws the object directly.
        /// </summary>
        /// <param name="objectToInsert">The object to insert.</param>
        /// <returns>Value.</returns>
        protected abstract object OwnDrawDirect(Func<object> objectToInsert);

        /// <summary>
        /// Pushes the transform.
        /// </summary>
        /// <param name="transform">The transform.</param>
        protected abstract void OwnPushTransform(AffineTransform transform);

        /// <summary>
        /// Pushes the transform.
        /// </summary>
        /// <param name="opacity">The opacity valye.</param>
        protected abstract void OwnPushOpacity(double opacity);

        /// <summary>
        /// Pops this instance.
        /// </summary>
        protected abstract void OwnPop();
    }
}
