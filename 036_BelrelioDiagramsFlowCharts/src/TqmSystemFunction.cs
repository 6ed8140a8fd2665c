/*
 * Draws a full circle and two horizontal chords centred on Size / 2, one joining the points at 60
 * and 120 degrees and one joining those at -60 and -120.
 */
using System;
using Belrelio.Diagrams.AdvancedShapes;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Tqm.SystemFunction")]
	public class TqmSystemFunction : SquareTextBlockBase
	{
		#region Drawing
		protected override void DrawContent(IDrawingContext context)
		{
			DrawFullCircle(context);

			// Both ends share the offset Radius·sin 60°; for Radius 50 the chord runs from x = +25
			// to x = -25, about 43.3 from the centre.
			this.DrawLine(context, Size / 2 + new Vector2D(Radius, 0).Rotate(Math.PI / 3), Size / 2 + new Vector2D(Radius, 0).Rotate(Math.PI * 2 / 3));

			this.DrawLine(context, Size / 2 + new Vector2D(Radius, 0).Rotate(- Math.PI / 3), Size / 2 + new Vector2D(Radius, 0).Rotate(-Math.PI * 2 / 3));
		}
		#endregion Drawing
    }
}
