using Belrelio;
using Belrelio.Drawing;
using Belrelio.Serialization;
using Belrelio.Diagrams;
using Belrelio.Annotations;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a house event for fault trees.
    /// </summary>
    [StoredClass("FaultTree.HouseEvent")]
    public class FaultTreeHouseEvent : TextBlockBase
    {
        /// <summary>
        /// Draws the content.
        /// </summary>
        /// <param name="context">The context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // Five points make the house: the peak at the top center, the eaves at half height on
            // both sides, and the floor along the bottom.
            this.DrawPolygon(context, Size.MultiplyComponents(0.5, 0), Size.MultiplyComponents(1, 0.5), Size.MultiplyComponents(1, 1), Size.MultiplyComponents(0, 1), Size.MultiplyComponents(0, 0.5));
        }
    }
}
