/*
 * Builds a Pen from an element's stroke fill, width and pattern, and a Font from its text
 * settings. Also pushes a shared sketch translator onto a drawing context.
 */
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Drawing
{
    public static class DrawingExtensions
    {
        public static Pen GetPen(this ISupportStroke element)
        {
            return new Pen(element.Stroke, element.StrokeWidth, element.StrokePattern);
        }

        public static Font GetFont(this ISupportText element)
        {
            return new Font(element.FontFamily, element.FontSize, element.IsBold, element.IsItalic);
        }

        /// <summary>
        /// PushSketch pushes whatever instance this static field holds, so all contexts share that
        /// one object.
        /// </summary>
        public static SketchDrawingContextTranslator sketchTranslator = new SketchDrawingContextTranslator();

        public static void PushSketch(this IDrawingContext context)
        {
            context.PushTranslator(sketchTranslator);
        }
    }
}
