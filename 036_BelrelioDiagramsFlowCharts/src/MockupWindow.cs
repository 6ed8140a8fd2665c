/*
 * Draws a window frame. The header's height is the measured height of the text in the shape's
 * font, and the title is drawn in that band. Lines mark the bottom of the header and the top of a
 * footer of the same height.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Mockup.Window")]
	public class MockupWindow : MockupBase
	{
		public MockupWindow()
		{
			VerticalAlignment = VAlign.Top;
			TextAlignment = TextAlign.Left;
		}
		#region Drawing
		protected override void DrawContent(IDrawingContext context)
		{
			this.DrawRectangle(context, Vector2D.Empty, Size);

			// The whole text is measured as a multiline block, so each extra line of title makes
			// both the header and the footer taller.
			var maxSize = new FontAnalyzerProvider().GetMultilineBlockSize(Text, this.GetFont());
			double headerSize = maxSize.Y;

			DrawText(context, Text, Vector2D.Empty, new Vector2D(Size.X, headerSize));

			this.DrawLine(context, new Vector2D(0, headerSize), new Vector2D(Size.X, headerSize));
			this.DrawLine(context, new Vector2D(0, Size.Y - headerSize), new Vector2D(Size.X, Size.Y - headerSize));
		}
		#endregion Drawing
	}
}
