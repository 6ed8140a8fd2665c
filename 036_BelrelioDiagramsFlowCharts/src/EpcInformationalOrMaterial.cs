using Belrelio;
using Belrelio.Drawing;
using Belrelio.Serialization;
using Belrelio.Diagrams;
using Belrelio.Annotations;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents an informational or material object to be displayed within EPC diagram.
    /// </summary>
    [StoredClass("Epc.InformationalOrMaterial")]
    public class EpcInformationalOrMaterial : TextBlockBase
    {
        /// <summary>
        /// Draws the content.
        /// </summary>
        /// <param name="context">The context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // Uses a corner radius of 0, giving sharp corners, which tells it apart from the
            // rounded EpcFunction.
            this.DrawRectangle(context, Vector2D.Empty, Size, 0);
        }
    }
}
