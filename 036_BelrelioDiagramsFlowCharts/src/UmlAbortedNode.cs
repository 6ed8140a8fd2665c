/*
 * Draws an aborted node as a full circle crossed by two diagonal lines through the block's centre.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Состояние прекращена
	/// </summary>
	[StoredClass("Uml.AbortedNode")]
	public class UmlAbortedNode : SquareTextBlockBase
	{
		// переопределения
		#region Переопределения

		protected override void DrawContent(IDrawingContext context)
		{
			DrawFullCircle(context);
			// крестик
			this.DrawLine(context, Size / 2 + new Vector2D(Radius, 0).Rotate(Math.PI / 4), Size / 2 - new Vector2D(Radius, 0).Rotate(Math.PI / 4));
			this.DrawLine(context, Size / 2 + new Vector2D(Radius, 0).Rotate(-Math.PI / 4), Size / 2 - new Vector2D(Radius, 0).Rotate(-Math.PI / 4));
		}

		#endregion
	}
}
