/*
 * Turns drawing calls into diagram elements collected in the inherited elements list. Geometries
 * become Beziergon shapes, images become PictureBlock elements, and text becomes TextLabelBlock
 * elements. Each element gets the current drawing state applied before it is added.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class BeziergonDrawingContext : ConverterDrawingContext
    {
        public BeziergonDrawingContext(ITextMeasure textMeasure) : base(textMeasure)
        {
        }

        /// <summary>
        /// Creates a fresh context for each call and returns the elements produced by replaying the
        /// drawing elements into it.
        /// </summary>
        public static List<Element> ConvertToBeziergons(IEnumerable<IDrawingElement> drawingElements, ITextMeasure textMeasure)
        {
            return Convert(new BeziergonDrawingContext(textMeasure), drawingElements);
        }

        protected override void OwnDrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen)
        {
            List<Beziergon> beziergons = new List<Beziergon>();
            // One geometry may expand into several beziergons, and each receives the same fill and
            // pen.
            BeziergonGeometryBuilder.BuildGeometry(beziergons, geometry);
            foreach (Beziergon beziergon in beziergons)
            {
                beziergon.Fill = fill;
                beziergon.Stroke = pen.Stroke;
                beziergon.StrokePattern = pen.StrokePattern;
                beziergon.StrokeWidth = pen.StrokeWidth;
                // The transform is applied before the bounding-box test, so the size check uses
                // final coordinates.
                ApplyState(beziergon);
                Rectangle2D rectangle = beziergon.GetBoundingBox();
                // Beziergons whose bounding box has Square of 1 or less are discarded.
                if (rectangle.Square > 1)
                {
                    elements.Add(beziergon);
                }
            }
        }

        protected override void OwnDrawImage(ImageData image, Vector2D location, Vector2D size, PictureScaleMode mode)
        {
            PictureBlock pictureBlock = new PictureBlock()
            {
                ImageStream = image.ImageStream,
                Location = location,
                Size = size,
                ScaleMode = mode
            };
            ApplyState(pictureBlock);
            elements.Add(pictureBlock);
        }

        protected override void OwnDrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground, TextFormat textFormat)
        {
            // Null or empty text produces no element at all.
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            // text
            TextLabelBlock textLabelBlock = new TextLabelBlock();
            textLabelBlock.Text = text;
            textLabelBlock.Location = bounds.Location;
            textLabelBlock.Size = bounds.Size;
            // The block is grown outward by its own TextMargins so that its text area lines up
            // with bounds. For example, bounds at (10,10) of size 100×20 with margins of 2 give
            // location (8,8) and size 104×24.
            textLabelBlock.Location = new Vector2D(textLabelBlock.Location.X - textLabelBlock.TextMargins.Left, textLabelBlock.Location.Y - textLabelBlock.TextMargins.Top);
            textLabelBlock.Size = new Vector2D(textLabelBlock.Size.X + textLabelBlock.TextMargins.Left + textLabelBlock.TextMargins.Right, textLabelBlock.Size.Y + textLabelBlock.TextMargins.Top + textLabelBlock.TextMargins.Bottom);

            textLabelBlock.TextAlignment = textAlign;
            textLabelBlock.VerticalAlignment = vAlign;

            textLabelBlock.FontFamily = font.FontFamily;
            textLabelBlock.FontSize = font.FontSize;
            textLabelBlock.IsItalic = font.IsItalic;
            textLabelBlock.IsBold = font.IsBold;

            textLabelBlock.TextFill = textFill;
            textLabelBlock.TextBackground = textBackground;

            // Stroke and fill are made transparent and zero-width, so only the text and its
            // background show.
            textLabelBlock.Stroke = FillPattern.Transparent;
            textLabelBlock.StrokePattern = LinePattern.Solid;
            textLabelBlock.StrokeWidth = 0;
            textLabelBlock.Fill = FillPattern.Transparent;
            ApplyState(textLabelBlock);
            //element
            elements.Add(textLabelBlock);
        }

        /// <summary>
        /// Copies the state's opacity and transforms every point in place. Calling this twice would
        /// apply the transform twice.
        /// </summary>
        private void ApplyState(Beziergon beziergon)
        {
            // opacity
            DrawingState state = GetCurrentState();
            beziergon.Opacity = state.Opacity;
            // transform
            for (int i = 0; i < beziergon.Points.Count; i++)
            {
                beziergon.Points[i].ApplyAffineTransform(state.Transform);
            }
        }
    }
}
