using Belrelio.Drawing;
using Belrelio.Serialization;
using System;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents an SDL return continuation (CTE) block in a FlowChart diagram.
    /// </summary>
    [StoredClass("Sdl.ReturnCte")]
    public class SdlReturnCte : SquareTextBlockBase
    {
        /// <summary>
        /// Draws the content of the SDL return Cte block.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // The circle is centred in the block with the block's Radius.
            this.DrawCircleByCenter(context, Size / 2.0, Radius);
            // This diameter is tilted 45 degrees. Together with the next line, which uses -45
            // degrees, it forms an X inside the circle. Both lines end on the circle.
            this.DrawLine(context, Size / 2.0 + new Vector2D(Radius, 0.0).Rotate(Math.PI/4.0), Size / 2.0 - new Vector2D(Radius, 0.0).Rotate(Math.PI/4.0));
            this.DrawLine(context, Size / 2.0 + new Vector2D(Radius, 0.0).Rotate(-Math.PI / 4.0), Size / 2.0 - new Vector2D(Radius, 0.0).Rotate(-Math.PI / 4.0));
        }
    }
}
