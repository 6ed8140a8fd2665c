using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
    /// <summary>
    /// Represents a circle primitive
    /// </summary>
    [StoredClass("Diagrams.Circle")]
    public class Circle : SquareTextBlockBase
    {
        /// <summary>
        /// Renders the element's content
        /// </summary>
        /// <param name="context">The context to render the element in</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // Radius is used rather than Size, so on a non-square size the circle stays centred
            // inside the shape.
            Vector2D center = Size / 2;
            Vector2D rv = new Vector2D(Radius, Radius);
            this.DrawEllipse(context, center - rv, rv * 2);
        }
    }
}
