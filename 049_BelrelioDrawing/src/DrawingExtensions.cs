/*
 * Extension helpers that build a Pen or Font from an element's stroke or text properties, and push
 * a shared sketch translator onto a context.
 */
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
        /// One instance is shared by every PushSketch call.
        /// </summary>
        public static SketchDrawingContextTranslator sketchTranslator = new SketchDrawingContextTranslator();

        public static void PushSketch(this IDrawingContext context)
        {
            context.PushTranslator(sketchTranslator);
        }
    }
}
