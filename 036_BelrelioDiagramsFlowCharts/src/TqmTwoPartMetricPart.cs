using Belrelio.Drawing;

using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	///     TQM two part metric part.
	/// </summary>
	[StoredClass("Tqm.TwoPartMetricPart")]
	public class TqmTwoPartMetricPart: ScalableCompositeBlockPart
	{
		/// <summary>
		///     Draws the content of the object.
		/// </summary>
		/// <param name="context"> <see cref="IDrawingContext"/> </param>
		protected override void DrawContent(IDrawingContext context)
		{
			// Draws the part's border geometry with the shape's default style.
			this.DrawGeometry(context, GetBorderGeometry(true));
		}
	}
}
