/*
 * Draws a rectangle, then a small stroked triangle near its lower right, then the text, which the
 * constructor places on the left.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Mockup.ColorPicker")]
	public class MockupColorPicker : MockupBase
	{
		public MockupColorPicker()
		{
			TextPlacement = TextPlacement.Left;
		}
		#region Drawing
		protected override void DrawContent(IDrawingContext context)
		{
			this.DrawRectangle(context, Vector2D.Empty, Size);
            // The vertices sit at 70%, 80% and 90% of the width; the middle one is at 1.1 of the
            // height, below the rectangle's bottom edge.
            this.DrawPolygon(context, Stroke, Size.MultiplyComponents(.7, .9), Size.MultiplyComponents(.8, 1.1), Size.MultiplyComponents(.9, .9));

			this.DrawText(context);
		}
		#endregion Drawing
	}
}
