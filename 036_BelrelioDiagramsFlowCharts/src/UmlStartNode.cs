/*
 * Draws a solid black circle centred in the box, sized from R, which is half the shorter side. The
 * circle therefore fits even when the box is not square.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Uml.StartNode")]
	public class UmlStartNode : TextBlockBase
	{
		protected double R => Math.Min(Size.X, Size.Y) / 2.0;

		protected override void DrawContent(IDrawingContext context)
		{
			context.DrawEllipseByCenter(this, Size / 2.0, new Vector2D(R, R), FillPattern.Black);
		}
	}
}
