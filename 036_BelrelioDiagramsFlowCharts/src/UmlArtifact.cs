using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Uml.Artifact")]
    public class UmlArtifact : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawRectangle(context, Vector2D.Empty, Size);
            // Icon width is the smallest of 10% of the width, 15% of the height and 20. Its height
            // is 1.5 times that.
            double d = MathUtilities.Min(Size.X * 0.1, Size.Y * 0.15, 20);
            Vector2D noteSize = new Vector2D(d, d * 1.5);
            // Right edge 5% in from the right and top 5% down. Subtracting d positions the left
            // edge.
            Vector2D wardPoint = Size.MultiplyComponents(0.95, 0.05) - new Vector2D(d, 0);

            UmlNote note = new UmlNote() { Size = noteSize, StyleName = this.StyleName, Fill = this.Fill, Stroke = this.Stroke, StrokePattern = this.StrokePattern, StrokeWidth = this.StrokeWidth };
            // The temporary note draws at its own origin, so translate it into place and pop
            // afterwards.
            context.PushTransform(AffineTransform.CreateTranslateTransform(wardPoint));
            note.DrawNote(context);
            context.Pop();
        }
    }
}
