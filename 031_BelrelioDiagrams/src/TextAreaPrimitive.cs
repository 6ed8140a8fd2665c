using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Represents a text primitive
    /// </summary>
    [StoredClass("Diagrams.Text")]
    public class TextAreaPrimitive : TextBlockBase
    {
        /// <summary>
        /// Renders the element's content
        /// </summary>
        /// <param name="context">The context to render the element in</param>
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawText(context);
        }
    }
}
