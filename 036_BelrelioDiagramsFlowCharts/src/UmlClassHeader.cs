using Belrelio.Drawing;

using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	///     Uml class header.
	/// </summary>
	[StoredClass("Uml.ClassHeader")]
	public class UmlClassHeader: FixedSizeCompositeBlockPart
	{
		/// <summary>
		///     Draws the content of the object.
		/// </summary>
		/// <param name="context"> <see cref="IDrawingContext"/> </param>
		protected override void DrawContent(IDrawingContext context)
		{
			// The round border geometry is filled and drawn with the header's own pen.
			context.DrawGeometry(GetRoundBorderGeometry(true), Fill, this.GetPen());
		}
	}
}
