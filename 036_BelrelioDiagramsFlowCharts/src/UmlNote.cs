using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents an UML-note.
    /// </summary>
    [StoredClass("Uml.Note")]
    public class UmlNote : TextBlockBase
    {
        /// <summary>
        /// Gets the actual displacement.
        /// </summary>
        /// <value>The displacement.</value>
        protected double AbsoluteDisplacement => Math.Min(Size.X, Size.Y) * 0.2;

        /// <summary>
        /// Draws the note.
        /// </summary>
        /// <param name="context">The context.</param>
        public void DrawNote(IDrawingContext context)
        {
            // Draws the outline with the top-right corner cut off, then draws the folded triangle
            // over that corner.
            this.DrawPolygon(context, new Vector2D(0, 0), new Vector2D(Size.X - AbsoluteDisplacement, 0), new Vector2D(Size.X, AbsoluteDisplacement), new Vector2D(Size.X, Size.Y), new Vector2D(0, Size.Y));
            this.DrawPolygon(context, new Vector2D(Size.X - AbsoluteDisplacement, 0), new Vector2D(Size.X, AbsoluteDisplacement), new Vector2D(Size.X - AbsoluteDisplacement, AbsoluteDisplacement));
        }

        /// <summary>
        /// Draws the content.
        /// </summary>
        /// <param name="context">The context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            DrawNote(context);
        }
    }
}
