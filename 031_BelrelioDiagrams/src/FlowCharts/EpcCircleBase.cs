/*
 * Draws a circle of the block's radius, centered in its size, with the Keyword text centered over
 * it. The font size is a third of the smaller side, at least 2; for example, a 30 by 60 block
 * gives 10.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	public abstract class EpcCircleBase : SquareTextBlockBase
	{
		protected abstract string Keyword { get; }

		protected override void DrawContent(IDrawingContext context)
		{
			DrawingExtensions.DrawEllipseByCenter(this, context, Size / 2, new Vector2D(Radius, Radius));
			var fontsize = Math.Max(Math.Min(Size.X, Size.Y) / 3, 2);
			context.DrawText(Keyword, new Rectangle2D(Vector2D.Empty, Size), VAlign.Center, TextAlign.Center, new Font(FontFamily, fontsize, false, false, false, false), Stroke, FillPattern.Transparent, TextFormat);
		}
	}
}
