/*
 * Draws an inhibit gate as a hexagon pointed at mid-width top and bottom, with vertical sides from
 * one sixth to five sixths of the height.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Запрещающий вентиль
	/// </summary>
	[StoredClass("FaultTree.InhibitGate")]
	public class FaultTreeInhibitGate : TextBlockBase
	{
		#region Overriden

		protected override void DrawContent(IDrawingContext context)
		{
			this.DrawPolygon(context, new Vector2D[]
				{
					Size.MultiplyComponents(0.5, 0),
					Size.MultiplyComponents(1, 1.0/6),
					Size.MultiplyComponents(1, 5.0/6),
					Size.MultiplyComponents(0.5, 1),
					Size.MultiplyComponents(0, 5.0/6),
					Size.MultiplyComponents(0, 1.0/6)
				});
		}

		#endregion
	}
}
