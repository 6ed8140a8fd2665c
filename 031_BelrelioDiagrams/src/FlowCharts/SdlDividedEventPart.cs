using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a part of an SDL (Specification and Description Language) divided event in a flowchart.
    /// </summary>
    [StoredClass("Sdl.DividedEventPart")]
    public class SdlDividedEventPart : ScalableCompositeBlockPart
    {
        /// <summary>
        /// Draws the content of the SDL divided event part.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // The outline is a rounded border built with the flag true and the value 15. Fill and
            // stroke both come from the part's own style.
            this.DrawGeometry(context, GetRoundBorderGeometry(true, 15));
        }
    }
}
