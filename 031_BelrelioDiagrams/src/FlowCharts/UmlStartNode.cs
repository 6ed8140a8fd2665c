/*
 * Draws a start node as a black-filled ellipse centred in the box with (R, R) on both axes. R is
 * half the smaller side, so the shape stays round.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Uml.StartNode")]
    public class UmlStartNode : TextBlockBase
    {
        protected double R => System.Math.Min(Size.X, Size.Y) / 2d;
        protected override void DrawContent(IDrawingContext context)
        {
            DrawingExtensions.DrawEllipseByCenter(this, context, Size / 2, new Vector2D(R, R), FillPattern.Black);
        }
    }
}
