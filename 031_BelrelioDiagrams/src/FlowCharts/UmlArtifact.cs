/*
 * Text block drawn as a rectangle with square corners and a small note icon near its top-right
 * corner. A temporary UmlNote copies this block's style, fill and stroke settings to draw the
 * icon.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    
    /// <summary>
    /// Uml.Artifact
    /// </summary>
    [StoredClass("Uml.Artifact")]
    public class UmlArtifact : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawRectangle(context, Vector2D.Empty, Size, 0);
            // Icon width is the smallest of 10% of the width, 15% of the height and 20, and its
            // height is 1.5 times that; e.g. 100 by 60 gives 9 by 13.5.
            double corL = MathUtilities.Min(Size.X * 0.1, Size.Y * 0.15, 20);
            Vector2D corSize = new(corL, corL * 1.5);
            // The offset puts the icon's right edge at 95% of the width and its top at 5% of the
            // height.
            Vector2D corVector = Size.MultiplyComponents(0.95, 0.05) - new Vector2D(corL,0);
            UmlNote note = new UmlNote()
            {
                Size = corSize,
                StyleName = StyleName,
                Fill = Fill,
                Stroke = Stroke,
                StrokePattern = StrokePattern,
                StrokeWidth = StrokeWidth
            };
            // The translation applies only until EndTransform, so the note draws from its own
            // origin and the drawing after it is not shifted.
            context.StartTransform(AffineTransform.CreateTranslateTransform(corVector));
            note.DrawNote(context);
            context.EndTransform();
        }
    }
}
