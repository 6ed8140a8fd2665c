/*
 * Draws a basic event as an ellipse centred in the block whose two radii are both Radius, so it is
 * a circle whatever the block's aspect.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// _ Имя символа события, представленного базовым событием _
	/// </summary>
	[StoredClass("FaultTree.BasicEvent")]
	public class FaultTreeBasicEvent: SquareTextBlockBase
	{
		#region Переопределения

		protected override void DrawContent(IDrawingContext context)
		{
			this.DrawEllipseByCenter(context, Size / 2, new Vector2D(Radius, Radius));
		}

		#endregion
	}
}
