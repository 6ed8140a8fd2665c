/*
 * Draws a rectangle with four vertical lines at 1/12, 2/12, 10/12 and 11/12 of the width, forming
 * narrow bands near each side.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Epc.InformationBox")]
	public class EpcInformationBox : TextBlockBase
	{
		#region Drawing
		protected override void DrawContent(IDrawingContext context)
		{
			this.DrawRectangle(context, Vector2D.Empty, Size);

		    foreach (var number in new double[] {1, 2, 10, 11})
            {
                // For a width of 120 the lines fall at x = 10, 20, 100 and 110.
                this.DrawLine(context, new Vector2D(Size.X * number / 12, 0), new Vector2D(Size.X * number / 12, Size.Y));
            }
		}
		#endregion Drawing
	}
}
