/*
 * Draws the SdlMessageFrom outline, then a vertical line from top to bottom at one sixth of the
 * width.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Sdl.PrimitiveFrom")]
	public class SdlPrimitiveFrom : SdlMessageFrom
	{
		#region Drawing
		protected override void DrawContent(IDrawingContext context)
		{
			base.DrawContent(context);

			this.DrawLine(context, Size.MultiplyComponents(1 / 6.0, 0), Size.MultiplyComponents(1 / 6.0, 1));
		}
		#endregion Drawing
	}
}
