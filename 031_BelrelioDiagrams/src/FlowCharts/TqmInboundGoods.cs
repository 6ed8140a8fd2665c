using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a TQM inbound goods flowchart element.
    /// </summary>
    [StoredClass("Tqm.InboundGoods")]
    public class TqmInboundGoods : TextBlockBase
    {
        /// <summary>
        /// Draws the content of the TQM inbound goods flowchart element.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // This triangle points down, with its base on the top edge and its apex at the bottom
            // centre.
            this.DrawPolygon(context, new Vector2D[]
            {
                Vector2D.Empty,
                Size.MultiplyComponents(1.0, 0.0),
                Size.MultiplyComponents(0.5, 1.0),
            });
        }

        /// <summary>
        /// Registers the ports of the TqmInboundGoods object.
        /// </summary>
        protected override void RegisterPorts()
        {
            base.RegisterPorts();

            // Both ports are moved to the top corners at the ends of the triangle's base, facing
            // outward at 180 and 0 degrees. The lambdas read Size each time, so the ports follow a
            // resize.
            RegisterPort(leftPortName, () => Size.MultiplyComponents(new Vector2D(0.0, 0.0)), 180.0);
            RegisterPort(rightPortName, () => Size.MultiplyComponents(new Vector2D(1.0, 0.0)), 0.0);
        }
    }
}
