/*
 * Replaces text drawing with outline geometry. The processor lays the string out as glyph shapes,
 * which are drawn through the base call with the text fill and no pen.
 */
using Belrelio;

namespace Belrelio.Drawing
{
    public class TextToCurvesDrawingContext : DrawingContextWrapper
    {
        public TextToCurvesDrawingContext(
            IDrawingContext innerContext,
            IDrawingProcessor processor) : base(innerContext)
        {
            Processor = processor;
        }

        /// <summary>
        /// Supplies the glyph geometry for both DrawText overloads. It is set once, in the
        /// constructor.
        /// </summary>
        public IDrawingProcessor Processor { get; }

        public override void DrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, TextFormat textFormat = null)
        {
            var geometry = Processor.GetTextGeometry(text, bounds, vAlign, textAlign, font, textFormat);
            base.DrawGeometry(geometry, textFill, null);
        }

        public override void DrawText(string text, Vector2D position, TextAlign textAlign, Font font, FillPattern textFill, TextFormat textFormat = null)
        {
            var geometry = Processor.GetTextGeometry(text, position, textAlign, font, textFormat);
            base.DrawGeometry(geometry, textFill, null);
        }
    }
}
