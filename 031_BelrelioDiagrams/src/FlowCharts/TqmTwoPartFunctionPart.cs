/*
 * A scalable composite-block part, stored under its attribute name, whose only drawing is the
 * rounded border geometry requested with the argument true.
 */
using Belrelio.Serialization;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Tqm.TwoPartFunctionPart
    /// </summary>
    [StoredClass("Tqm.TwoPartFunctionPart")]
    public class TqmTwoPartFunctionPart : ScalableCompositeBlockPart
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawGeometry(context, GetRoundBorderGeometry(true));
        }
    }
}
