/*
 * Draws a group box mockup: a filled, rounded frame whose top edge runs at half the label height,
 * broken where the label sits. The label text is drawn above that edge, across the inner width.
 */
using System;

using Belrelio.Drawing;
using Belrelio.Serialization;
using Belrelio.Framework;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Mockup.Groupbox")]
	public class MockupGroupbox : MockupBase
	{
		public MockupGroupbox()
		{
			TextAlignment = TextAlign.Left;
			VerticalAlignment = VAlign.Top;
		}
		
		protected virtual double HorizontalIndent
		{
			// The indent is 10 or an eighth of the width, whichever is smaller. For example, a
			// width of 40 gives 5.
			get { return Math.Min(10, Size.X / 8); }
		}
		
		protected override void DrawContent(IDrawingContext context)
		{
			var font = GetFont();
			var analyzer = new FontAnalyzerProvider();

			var labelSize = analyzer.GetMultilineBlockSize(Text, font);

			double from = 0;

			switch(TextAlignment)
			{
				case TextAlign.Left:
					from = HorizontalIndent;
					break;

				case TextAlign.Center:
					// This centres the label but keeps it past the indent. For example, width 200
					// and label 60 give max(10, 70) = 70.
					from = Math.Max(HorizontalIndent, Size.X / 2 - labelSize.X / 2);
					break;

				case TextAlign.Right:
					from = Math.Max(HorizontalIndent, Size.X - HorizontalIndent - labelSize.X);
					break;

				// Any other alignment leaves the gap starting at 0.
				default:
					break;
			}

			// The gap end is clamped to the width, so a wide label cannot push the break past the
			// right edge.
			double till = Math.Min(Size.X, from + labelSize.X);
			// The frame starts at half the label height, capped at 90% of the height.
			double h = Math.Min(Size.Y * 0.9, labelSize.Y / 2);

			context.DrawRectangle(new Vector2D(0, h), new Vector2D(Size.X, Size.Y - h),
				HorizontalIndent / 2, Fill, Pen.Transparent);

			// The outline runs from the gap's left end down the left side, across the bottom, up
			// the right side and back to the gap's right end, leaving the top open under the
			// label.
			context.DrawPolyline(new Vector2D[] { new Vector2D(from, h),
				new Vector2D(0, h), new Vector2D(0, Size.Y), new Vector2D(Size.X, Size.Y),
				new Vector2D(Size.X, h), new Vector2D(till, h)}, this.GetPen());

			var rect = new Vector2D(HorizontalIndent, 0);

			DrawText(context, Text, rect, new Vector2D(Size.X - 2 * HorizontalIndent,
				labelSize.Y));
		}
	}
}
