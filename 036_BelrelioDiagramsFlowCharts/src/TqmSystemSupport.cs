using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	///     TQM system support.
	/// </summary>
	[StoredClass("Tqm.SystemSupport")]
	public class TqmSystemSupport: SquareTextBlockBase
	{
		/// <summary>
		///     Draws the content of the object.
		/// </summary>
		/// <param name="context"> <see cref="Drawing.IDrawingContext"/> </param>
		protected override void DrawContent(Drawing.IDrawingContext context)
		{
			// Draws a full circle in the square area, with no extra geometry.
			DrawFullCircle(context);
		}
	}
}
