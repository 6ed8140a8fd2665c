using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a storage flowchart element in a TQM system.
    /// </summary>
    [StoredClass("Tqm.Storage")]
    public class TqmStorage : TextBlockBase
    {
        /// <summary>
        /// Draws the content of the TQM storage flowchart element.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // This triangle points up, with its apex at the top centre and its base on the bottom
            // edge.
            this.DrawPolygon(context, new Vector2D[]
            {
                Size.MultiplyComponents(0.5, 0.0), Size, Size.MultiplyComponents(0.0, 1.0)
            });
        }

        /// <summary>
        /// Registers the ports of the TQM storage flow chart element.
        /// </summary>
        protected override void RegisterPorts()
        {
            base.RegisterPorts();

            // The ports sit at the bottom corners, the ends of the base, facing outward. They
            // follow Size on every read.
            RegisterPort(leftPortName, () => Size.MultiplyComponents(new Vector2D(0.0, 1.0)), 180.0);
            RegisterPort(rightPortName, () => Size.MultiplyComponents(new Vector2D(1.0, 1.0)), 0.0);
        }
    }
}
