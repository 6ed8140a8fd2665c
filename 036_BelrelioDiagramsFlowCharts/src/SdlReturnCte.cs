/*
 * SDL block drawn as a circle of the block's Radius, centered in its area and crossed by an X.
 */
using System;
using Belrelio.Diagrams;
using Belrelio.Serialization;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Sdl.ReturnCte")]
	public class SdlReturnCte : SquareTextBlockBase
	{
		public SdlReturnCte()
		{ }

		protected override void DrawContent(IDrawingContext context)
		{
			this.DrawCircleByCenter(context, Size / 2, Radius);
			// Each diagonal runs between opposite points of the circle at ±45°, so both strokes
			// end on the circle and cross at its center.
			this.DrawLine(context, Size / 2 + new Vector2D(Radius, 0).Rotate(Math.PI / 4), Size / 2 - new Vector2D(Radius, 0).Rotate(Math.PI / 4));
			this.DrawLine(context, Size / 2 + new Vector2D(Radius, 0).Rotate(-Math.PI / 4), Size / 2 - new Vector2D(Radius, 0).Rotate(-Math.PI / 4));
		}
	}
}
