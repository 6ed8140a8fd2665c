/*
 * Draws a block as a circle with a centred keyword, and defines the EPC AND node, whose keyword is
 * a single symbol.
 */
using System;

using Belrelio.Framework;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	public abstract class EpcCircleBase : SquareTextBlockBase
	{
		protected abstract string Keyword
		{ get; }

		protected override void DrawContent(IDrawingContext context)
		{
			// The ellipse is centred on the block's middle and uses Radius on both axes.
			this.DrawEllipseByCenter(context, Size / 2, new Vector2D(Radius, Radius));

			// The font size is a third of the shorter side, but never below 2. For example, a
			// 30x24 block gives 8.
			double fontSize = Math.Max(Math.Min(Size.X, Size.Y) / 3.0, 2);

			context.DrawText(Keyword, new Rectangle2D(Vector2D.Empty, Size),
					VAlign.Center, TextAlign.Center, new Font(FontFamily, fontSize, false, false), Stroke,
					FillPattern.Transparent);
		}
	}

	[StoredClass("Epc.And")]
	public class EpcAnd : EpcCircleBase
	{
		protected override string Keyword { get { return "Λ"; } }
	}
}
