/*
 * Draws each part as the rounded border geometry supplied by its base class, passing true.
 */
namespace Belrelio.Diagrams.FlowCharts
{
	using Belrelio.Drawing;
	using Belrelio.Serialization;

	[StoredClass("Sdl.DividedEventPart")]
	public class SdlDividedEventPart : ScalableCompositeBlockPart
	{
		protected override void DrawContent(IDrawingContext context)
		{
			context.DrawGeometry(this, GetRoundBorderGeometry(true));
		}
	}
}
