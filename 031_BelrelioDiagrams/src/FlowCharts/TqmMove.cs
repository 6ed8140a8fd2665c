using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a TQM move in a flowchart.
    /// </summary>
    [StoredClass("Tqm.Move")]
    public class TqmMove : TextBlockBase
    {
        /// <summary>
        /// Draws the content of the TQM move flowchart.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // This is the same downward triangle as inbound goods, but filled black.
            this.DrawPolygon(context, new Vector2D[]
            {
                Vector2D.Empty,
                Size.MultiplyComponents(1.0, 0.0),
                Size.MultiplyComponents(0.5, 1.0),
            }, FillPattern.Black);
        }

        /// <summary>
        /// Registers the ports of the TqmMove object.
        /// </summary>
        protected override void RegisterPorts()
        {
            base.RegisterPorts();

            // The ports sit at the top corners of the base and not at mid-height, where the
            // triangle has no edge.
            RegisterPort(leftPortName, () => Size.MultiplyComponents(new Vector2D(0.0, 0.0)), 180.0);
            RegisterPort(rightPortName, () => Size.MultiplyComponents(new Vector2D(1.0, 0.0)), 0.0);
        }
    }
}
