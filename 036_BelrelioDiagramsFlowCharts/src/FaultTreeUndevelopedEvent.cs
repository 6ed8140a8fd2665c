/*
 * Draws a diamond whose four vertices are the midpoints of the shape's edges; only the drawing is
 * overridden.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("FaultTree.UndevelopedEvent")]
	public class FaultTreeUndevelopedEvent : TextBlockBase
	{
		#region Drawing
		protected override void DrawContent(IDrawingContext context)
		{
			// Points run top, left, bottom, right; a 100 by 60 shape gives (50,0), (0,30),
			// (50,60), (100,30).
			this.DrawPolygon(context, new[]
			                          	{
			                          		Size.MultiplyComponents(0.5, 0),
			                          		Size.MultiplyComponents(0, 0.5),
			                          		Size.MultiplyComponents(0.5, 1),
			                          		Size.MultiplyComponents(1, 0.5),
			                          	});
		}
		#endregion Drawing
	}

}
