/*
 * An IDrawingContext that records drawing calls as a tree of visuals instead of rendering them.
 * Each Draw call adds one visual to the current builder; a Start call pushes a new builder for a
 * transform or layer, and the matching End call builds it and adds the result to the builder
 * below. Result builds the root group once every Start has been closed. Text and image sizes come
 * from the ITextMeasure given to the constructor.
 */
namespace Belrelio.Drawing
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public sealed class VisualDrawingContext : IDrawingContext, ITextMeasure, IDrawingContext_Ex
    {
        /// <summary>
        /// Collects the children of one level of nesting until Build turns them into a visual.
        /// </summary>
        private abstract class VisualBuilder
        {
            public abstract Visual Build();

            public List<Visual> Children = new List<Visual>();
        }

        private sealed class GroupBuilder : VisualBuilder
        {
            public override Visual Build()
            {
                return new GroupVisual(this.Children);
            }
        }

        private sealed class TransformBuilder : VisualBuilder
        {
            public AffineTransform Transform;

            public override Visual Build()
            {
                return new TransformVisual(this.Children, this.Transform);
            }
        }

        private sealed class OpacityBuilder : VisualBuilder
        {
            public double Opacity;

            public Shadow Shadow;

            public DrawingGeometry ClipGeometry;

            public override Visual Build()
            {
                return new OpacityLayerVisual(this.Children, this.Opacity, this.Shadow, this.ClipGeometry);
            }
        }

        public VisualDrawingContext(ITextMeasure textMeasure)
        {
            this.TextMeasure = textMeasure;

            // The root builder is a plain group; it never sits on builderStack, so it survives
            // every pop.
            this.Builder = new GroupBuilder();
        }

        public ITextMeasure TextMeasure
        {
            get;
        }

        public Visual Result
        {
            get
            {
                // A non-empty stack means a Start call has no matching End yet, so the tree is
                // incomplete.
                if (this.builderStack.Count != 0)
                {
                    throw new System.InvalidOperationException();
                }

                // Each read builds a new GroupVisual from a snapshot of the root's children, so
                // drawing can continue after a read without changing an earlier result.
                return this.Builder.Build();
            }
        }

        /// <summary>
        /// The builder that receives visuals now; the stack holds the ones suspended beneath it.
        /// </summary>
        private VisualBuilder Builder;

        private Stack<VisualBuilder> builderStack = new Stack<VisualBuilder>();

        private void PushBuilder(VisualBuilder builder)
        {
            this.builderStack.Push(this.Builder);
            this.Builder = builder;
        }

        private void PopBuilder()
        {
            // The parent must receive the built child before Pop makes it current again; with an
            // empty stack Peek throws InvalidOperationException, as for an End with no Start.
            var builder = this.builderStack.Peek();
            builder.Children.Add(this.Builder.Build());
            this.Builder = this.builderStack.Pop();
        }

        private void Add(Visual visual)
        {
            this.Builder.Children.Add(visual);
        }

        public void DrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen)
        {
            this.Add(new EllipseVisual(location, size, fill, pen));
        }

        public void DrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen)
        {
            // The geometry is rebuilt through TransformGeometryBuider with an identity transform
            // before it is stored.
            geometry = TransformGeometryBuider.Transform(AffineTransform.CreateIdentity(), geometry);

            this.Add(new GeometryVisual(geometry, fill, pen));
        }

        public void DrawImage(ImageData image, Vector2D location, Vector2D size)
        {
            this.Add(new ImageVisual(image, location, size));
        }

        public void DrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen)
        {
            this.Add(new LineVisual(startPoint, endPoint, pen));
        }

        public void DrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen)
        {
            this.Add(new RectangleVisual(location, size, cornerRadius, fill, pen));
        }

        public void DrawText(string text, Vector2D position, TextAlign textAlign, Font font, FillPattern textFill, TextFormat textFormat = null)
        {
            var textSize = this.TextMeasure.MeasureText(text, font, textFormat);
            // The box starts at the position and has the measured size, e.g. position (10,5) and
            // measured (40,12) give a box from (10,5) to (50,17); TextAlign is not applied to it.
            var bounds = new Rectangle2D(position, textSize);

            this.Add(new TextVisual(text, position, textAlign, font, textFill, bounds, textFormat));
        }

        public void DrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, TextFormat textFormat = null)
        {
            var textSize = this.TextMeasure.MeasureText(text, font, bounds.Size, textFormat);
            // The measured size is clamped to the box, so an oversize text leaves no slack on that
            // axis and deltaX or deltaY is 0 whatever the alignment, e.g. box width 100 and
            // measured 140 give width 100 and deltaX 0.
            textSize.X = Math.Min(bounds.Size.X, textSize.X);
            textSize.Y = Math.Min(bounds.Size.Y, textSize.Y);

            // The alignment factor scales the unused width or height to place the text inside the
            // box.
            var deltaX = (bounds.Size.X - textSize.X) * DrawingUtilities.TextAlignToDouble(textAlign);
            var deltaY = (bounds.Size.Y - textSize.Y) * DrawingUtilities.VAlignToDouble(vAlign);

            var x = bounds.Location.X + deltaX;
            var y = bounds.Location.Y + deltaY;
            var textBounds = new Rectangle2D(new Vector2D(x, y), textSize);
            this.Add(new TextBlockVisual(text, bounds, vAlign, textAlign, font, textFill, textBounds, textFormat));
        }

        public void EndOpacityLayer()
        {
            // Pops whatever builder is current; its kind is not checked, so End calls must mirror
            // Start calls in reverse order.
            this.PopBuilder();
        }

        public void EndTransform()
        {
            this.PopBuilder();
        }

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

        public void StartOpacityLayer(double opacity, Shadow shadow, DrawingGeometry clipGeometry)
        {
            // A layer with full opacity, no shadow and no clip has no effect, so a plain
            // GroupBuilder is pushed instead; it still needs EndOpacityLayer to pop it.
            if (opacity != 1.0 || shadow != null || clipGeometry != null)
            {
                this.PushBuilder(new OpacityBuilder() { Opacity = opacity, Shadow = shadow, ClipGeometry = clipGeometry });
            }
            else
            {
                this.PushBuilder(new GroupBuilder());
            }
        }

        public void StartOpacityLayer(double opacity, Shadow shadow)
        {
            this.StartOpacityLayer(opacity, shadow, null);
        }

        public void StartTransform(AffineTransform transform)
        {
            this.PushBuilder(new TransformBuilder() { Transform = transform });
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
