using Belrelio.Drawing;

using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	///     Uml system use case.
	/// </summary>
	[StoredClass("Uml.System")]
	public class UmlSystem: TextBlockBase
	{
		/// <summary>
		///     Draws the content of the object.
		/// </summary>
		/// <param name="context"> <see cref="IDrawingContext"/> </param>
		protected override void DrawContent(IDrawingContext context)
		{
			// Draws a rectangle over the whole size with a rounding of 10.
			this.DrawRectangle(context, Vector2D.Empty, Size, 10.0);
		}
	}
}
