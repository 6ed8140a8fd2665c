/*
 * SDL start shape with an X drawn inside its left rounded end.
 */
using Belrelio.Diagrams;
using Belrelio.Serialization;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Sdl.StartX")]
	public class SdlStartX : SdlStartBase
	{
		public SdlStartX()
		{ }

		protected override void DrawContent(IDrawingContext context)
		{
			base.DrawContent(context);

			// Each stroke joins a left divider end to the curve midpoint at the opposite height,
			// so the two strokes cross.
			this.DrawLine(context, this.GetPoint(true, true), this.GetCurvePoint(true, false));
			this.DrawLine(context, this.GetPoint(true, false), this.GetCurvePoint(true, true));
		}
	}
}
