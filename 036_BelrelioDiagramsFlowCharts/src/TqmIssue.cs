using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	///     TQM issue.
	/// </summary>
	[StoredClass("Tqm.Issue")]
	public class TqmIssue: SquareTextBlockBase
	{
		/// <summary>
		///     Draws the content of the object.
		/// </summary>
		/// <param name="context"> <see cref="Drawing.IDrawingContext"/> </param>
		protected override void DrawContent(Drawing.IDrawingContext context)
		{
			// Draws a square over the whole area with corners rounded by 10.
			DrawFullSquare(context, roundingRadius:10.0);
		}
	}
}
