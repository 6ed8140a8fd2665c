/*
 * Draws an operation-or-inspection symbol as the base's full square with its full circle drawn
 * after it, so the circle lies on top.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Операция или контроль
	/// </summary>
	[StoredClass("Tqm.OperationOrInspection")]
	public class TqmOperationOrInspection : SquareTextBlockBase
	{
		// переопределения
		#region Переопределения

		protected override void DrawContent(IDrawingContext context)
		{
			DrawFullSquare(context);
			DrawFullCircle(context);
		}

		#endregion
	}
}
