/*
 * Draws a UML note as a rectangle with its top-right corner cut off, plus a triangle that shows
 * the folded corner.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Uml.Note")]
    public class UmlNote : TextBlockBase
    {
        /// <summary>
        /// The fold size is 20% of the smaller side. Size (100, 60) gives 12, so the cut runs from
        /// (88, 0) to (100, 12).
        /// </summary>
        protected double AbsoluteDisplacement => System.Math.Min(Size.X, Size.Y) * 0.20d;
        public void DrawNote(IDrawingContext context)
        {
            DrawingExtensions.DrawPolygon(this, context, new Vector2D[]{
                new Vector2D(0d, 0d),
                new Vector2D(Size.X - AbsoluteDisplacement, 0d),
                new Vector2D(Size.X, AbsoluteDisplacement),
                new Vector2D(Size.X, Size.Y),
                new Vector2D(0d, Size.Y)});
            // The triangle closes at (W - d, d), inside the cut corner.
            DrawingExtensions.DrawPolygon(this, context, new Vector2D[]
            {
                new Vector2D(Size.X - AbsoluteDisplacement, 0d),
                new Vector2D(Size.X, AbsoluteDisplacement),
                new Vector2D(Size.X - AbsoluteDisplacement, AbsoluteDisplacement),
            });
        }
        protected override void DrawContent(IDrawingContext context)
        {
            DrawNote(context);
        }
    }
}
