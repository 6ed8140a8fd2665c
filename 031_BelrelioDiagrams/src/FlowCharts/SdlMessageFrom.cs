using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a message sent from an SDL block.
    /// </summary>
    [StoredClass("Sdl.MessageFrom")]
    public class SdlMessageFrom : TextBlockBase
    {
        /// <summary>
        /// Draws the content of the SDL message.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // This is a pentagon whose right side points inward to a notch at 5/6 of the width and
            // half the height. For a 120 x 60 shape, the notch is at (100, 30).
            this.DrawPolygon(context, new Vector2D[]
            {
                Vector2D.Empty,
                Size.MultiplyComponents(1.0, 0.0),
                Size.MultiplyComponents(5.0 / 6.0, 0.5),
                Size,
                Size.MultiplyComponents(0.0, 1.0)
            });
        }

        /// <summary>
        /// Registers the ports of the SDL message.
        /// </summary>
        protected override void RegisterPorts()
        {
            base.RegisterPorts();

            // This replaces the right port with the notch point, so connections attach at the
            // inner tip and not at the outer edge. The lambda reads Size each time, so the port
            // follows a resize.
            RegisterPort(rightPortName, () => Size.MultiplyComponents(new Vector2D(5.0 / 6.0, 0.5)), 0.0);
        }
    }
}
