/*
 * Draws a rectangle with vertical dividers at 1, 2, 10 and 11 twelfths of the width, so 120 wide
 * gives lines at x 10, 20, 100 and 110.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Serialization.StoredClass("Epc.InformationBox")]
    public class EpcInformationBox : TextBlockBase
    {
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawRectangle(context, Vector2D.Empty, Size);

            foreach (double i in new double[] { 1, 2, 10, 11 })
            {
                this.DrawLine(context, new Vector2D(Size.X * i / 12, 0), new Vector2D(Size.X * i / 12, Size.Y));
            }
        }
    }
}
