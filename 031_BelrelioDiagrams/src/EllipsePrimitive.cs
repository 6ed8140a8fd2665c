using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Represents an ellipse primitive
    /// </summary>
    [StoredClass("Diagrams.Ellipse")]
    public class EllipsePrimitive : RectangleBase
    {
        /// <summary>
        /// Renders the element's content
        /// </summary>
        /// <param name="context">The context to render the element in</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // The ellipse fills the whole element box, so its radii are half of Size.
            this.DrawEllipse(context, Vector2D.Empty, Size);
        }
    }
}
