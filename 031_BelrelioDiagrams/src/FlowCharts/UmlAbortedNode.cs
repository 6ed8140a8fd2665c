/*
 * Draws a square node as a full circle crossed by two diagonal strokes.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Uml.AbortedNode.
    /// </summary>
    [StoredClass("Uml.AbortedNode")]
    public class UmlAbortedNode : SquareTextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            DrawFullCircle(context);
            // Each stroke joins the points at Radius on opposite sides of the centre, at 45 and
            // -45 degrees, so the two strokes form an X inside the circle.
            this.DrawLine(context, Size/2 + new Vector2D(Radius,0).Rotate(Math.PI/4), 
                Size/2 - new Vector2D(Radius,0).Rotate(Math.PI/4));
            this.DrawLine(context, Size/2 + new Vector2D(Radius,0).Rotate(-Math.PI/4), 
                Size/2 - new Vector2D(Radius,0).Rotate(-Math.PI/4));
        }
    }
}
