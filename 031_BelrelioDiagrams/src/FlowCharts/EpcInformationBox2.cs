/*
 * Draws a rectangle with one vertical divider at a twelfth of the width, x 10 when 120 wide; each
 * added fraction in the array adds another full-height line.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Serialization.StoredClass("Epc.InformationBox2")]
    public class EpcInformationBox2 : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawRectangle(context, Vector2D.Empty, Size);

            foreach (double i in new double[] { 1 })
            {
                this.DrawLine(context, new Vector2D(Size.X * i / 12, 0), new Vector2D(Size.X * i / 12, Size.Y));
            }
        }
    }
}
