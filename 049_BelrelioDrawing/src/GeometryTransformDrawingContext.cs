/*
 * Bakes nested transforms into geometry before it reaches the wrapped context. StartTransform
 * saves the running transform and combines the new one with it, and EndTransform restores the
 * saved one, so the two calls must come in matching pairs. Shapes are turned into paths and
 * transformed point by point. Text and images carry no geometry, so the running transform is
 * handed to the inner context only around their single call.
 */
using System.Collections.Generic;
using Belrelio;

namespace Belrelio.Drawing
{
    public class GeometryTransformDrawingContext : DrawingContextWrapper
    {
        /// <summary>
        /// Holds the saved outer transforms. Its count also tells whether any transform is active.
        /// </summary>
        private Stack<AffineTransform> transformStack = new Stack<AffineTransform>();
        private AffineTransform currentTransform = AffineTransform.CreateIdentity();

        public GeometryTransformDrawingContext(IDrawingContext innerContext) : base(innerContext)
        {
        }
        
        public override void StartTransform(AffineTransform transform)
        {
            transformStack.Push(currentTransform);
            // Puts the new transform on the left of the accumulated one, using AffineTransform's *
            // operator.
            currentTransform = transform * currentTransform;
        }

        public override void EndTransform()
        {
            // Pop on an empty stack throws, so an EndTransform without an earlier StartTransform
            // fails.
            currentTransform = transformStack.Pop();
        }

        public override void DrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen)
        {
            var geometry = DrawingPathUtilities.ConvertRectangleToPath(location, size, cornerRadius);
            DrawGeometryCore(geometry, fill, pen);
        }

        public override void DrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen)
        {
            var geometry = DrawingPathUtilities.ConvertEllipseToPath(location, size);
            DrawGeometryCore(geometry, fill, pen);
        }

        public override void DrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen)
        {
            DrawingGeometry path = DrawingPathUtilities.ConvertLineToPath(startPoint, endPoint);
            DrawGeometry(path, FillPattern.White, pen);
        }

        public override void DrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen)
        {
            DrawGeometryCore(geometry, fill, pen);
        }

        private void DrawGeometryCore(DrawingGeometry geometry, FillPattern fill, Pen pen)
        {
            // With nothing pushed, the running transform is still the identity, so the geometry is
            // passed on unchanged.
            if (transformStack.Count > 0)
            {
                geometry = TransformGeometryBuider.Transform(currentTransform, geometry);
            }
            base.DrawGeometry(geometry, fill, pen);
        }

        public override void DrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, TextFormat textFormat = null)
        {
            // Hands the running transform to the inner context for this call only, and removes it
            // right after.
            InnerContext.StartTransform(currentTransform);
            base.DrawText(text, bounds, vAlign, textAlign, font, textFill, textFormat);
            InnerContext.EndTransform();
        }
        
        public override void DrawText(string text, Vector2D position, TextAlign textAlign, Font font, FillPattern textFill, TextFormat textFormat = null)
        {
            InnerContext.StartTransform(currentTransform);
            base.DrawText(text, position, textAlign, font, textFill, textFormat);
            InnerContext.EndTransform();
        }

        public override void DrawImage(ImageData image, Vector2D location, Vector2D size)
        {
            InnerContext.StartTransform(currentTransform);
            base.DrawImage(image, location, size);
            InnerContext.EndTransform();
        }
    }
}
