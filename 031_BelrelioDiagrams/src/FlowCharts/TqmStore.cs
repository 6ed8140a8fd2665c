using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a TQM store flowchart element.
    /// </summary>
    [StoredClass("Tqm.Store")]
    public class TqmStore : TextBlockBase
    {
        /// <summary>
        /// Draws the content of the TQM store flowchart element.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // This is the same upward triangle as storage, but filled black.
            this.DrawPolygon(context, new Vector2D[]
            {
                Size.MultiplyComponents(0.5, 0.0), Size, Size.MultiplyComponents(0.0, 1.0)
            }, FillPattern.Black);
        }

        /// <summary>
        /// Registers the ports of the TQM store flowchart element.
        /// </summary>
        protected override void RegisterPorts()
        {
            base.RegisterPorts();

            // The ports are at the bottom corners, matching storage, so the two shapes connect the
            // same way.
            RegisterPort(leftPortName, () => Size.MultiplyComponents(new Vector2D(0.0, 1.0)), 180.0);
            RegisterPort(rightPortName, () => Size.MultiplyComponents(new Vector2D(1.0, 1.0)), 0.0);
        }
    }
}
