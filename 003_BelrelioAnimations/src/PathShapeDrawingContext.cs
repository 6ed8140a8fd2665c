/*
 * Records drawing calls as a tree of editable elements instead of rendering them. Every drawn
 * shape becomes a PathShape carrying the current transform, fill and pen, added to the innermost
 * open group. SVG group elements open and close nested groups, and the id of any other SVG element
 * names the next shape recorded. Images, text and opacity layers are ignored, while image and text
 * measuring are forwarded to the wrapped measurer. Start and end calls must be balanced, because
 * both the group stack and the transform stack are popped without checks.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Drawing.Svg;

namespace Belrelio.Animations
{
    public class PathShapeDrawingContext : IDrawingContext, ITextMeasure
    {
        public PathShapeDrawingContext(ITextMeasure measure)
        {
            this.measure = measure;

            // The root group stays at the bottom of the group stack, so drawing outside any SVG
            // group lands directly in Result.
            result = new Group();
            groupStack.Push(result);
        }

        private Group result;

        public Group Result => result;

        public void DrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen)
        {
            // Rectangles, ellipses and lines are converted to path geometry so that every shape
            // takes the same route into a PathShape.
            DrawGeometry(DrawingPathUtilities.ConvertRectangleToPath(location, size, cornerRadius), fill, pen);
        }

        public void DrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen)
        {
            DrawGeometry(DrawingPathUtilities.ConvertEllipseToPath(location, size), fill, pen);
        }

        public void DrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen)
        {
            DrawGeometry(DrawingPathUtilities.ConvertLineToPath(startPoint, endPoint), FillPattern.White, pen);
        }

        public void DrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen)
        {
            // The transform in force at the time of the call is stored on the element rather than
            // applied to the geometry.
            var element = new PathShape
            {
                Fill = FilterFill(fill),
                Stroke = FilterFill(pen.Stroke),
                StrokeWidth = pen.StrokeWidth,
                StrokePattern = pen.StrokePattern,
                Transform = currentTransform
            };

            PathShapeGeometryBuilder.BuildGeometry(element, geometry, 1);
            AddElement(element);
        }

        private FillPattern FilterFill(FillPattern fill)
        {
            // Only solid and multi-step linear fills are kept, and null stays null. Any other fill
            // is replaced by white, for the stroke as well as the fill.
            if (fill == null || fill is SolidFill || fill is MultiStepLinearFill)
            {
                return fill;
            }

            return FillPattern.White;
        }

        public void DrawImage(ImageData image, Vector2D location, Vector2D size)
        {

        }

        public void DrawText(string text, Vector2D position, TextAlign textAlign, Font font, FillPattern textFill, TextFormat textFormat = null)
        {
        }

        public void DrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, TextFormat textFormat = null)
        {
        }

        private void SetName(string name)
        {
            this.name = name;
        }

        private void ApplyName(Element element)
        {
            // A pending name is consumed by the first element added after it was set, so it labels
            // exactly one element.
            if (name != null)
            {
                element.Name = name;
                name = null;
            }
        }

        public void AddElement(Element element)
        {
            ApplyName(element);
            groupStack.Peek().Elements.Add(element);
        }

        private string name;

        public void StartOpacityLayer(double opacity, Shadow shadow)
        {
        }

        public void EndOpacityLayer()
        {
        }

        public void StartTransform(AffineTransform transform)
        {
            transformStack.Push(currentTransform);
            // The new transform is composed with the one already in force, so nested transforms
            // accumulate. EndTransform restores the saved value, and an unmatched EndTransform
            // pops an empty stack and throws.
            currentTransform = transform * currentTransform;
        }

        public void EndTransform()
        {
            currentTransform = transformStack.Pop();
        }

        private AffineTransform currentTransform = AffineTransform.CreateIdentity();
        private Stack<AffineTransform> transformStack = new Stack<AffineTransform>();
        private Stack<Group> groupStack = new Stack<Group>();

        public void StartElement(object element)
        {
            // Only SVG elements matter. A g tag opens a child group of the current group, named by
            // its id, while any other tag just supplies a name for the next recorded shape.
            if (element is SvgElement s)
            {
                if (s.Tag == "g")
                {
                    var r = new Group { Name = s.Id };
                    groupStack.Peek().Elements.Add(r);
                    groupStack.Push(r);
                }
                else
                {
                    SetName(s.Id);
                }
            }
        }

        public void EndElement(object element)
        {
            if (element is SvgElement s)
            {
                if (s.Tag == "g")
                {
                    // Pops the group that the matching g pushed in StartElement.
                    groupStack.Pop();
                }
            }
        }

        private ITextMeasure measure;

        public ImageSize MeasureImage(ImageData image)
        {
            return measure.MeasureImage(image);
        }

        public Vector2D MeasureTextLine(string text, Font font, TextFormat textFormat = null)
        {
            return measure.MeasureTextLine(text, font, textFormat);
        }

        public Vector2D MeasureText(string text, Font font, TextFormat textFormat = null)
        {
            return measure.MeasureText(text, font, textFormat);
        }

        public Vector2D MeasureText(string text, Font font, Vector2D size, TextFormat textFormat = null)
        {
            return measure.MeasureText(text, font, size, textFormat);
        }
    }
}
