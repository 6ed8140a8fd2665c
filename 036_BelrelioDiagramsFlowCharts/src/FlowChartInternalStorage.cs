/*
 * Draws internal storage as a rectangle crossed by one vertical and one horizontal line, each
 * Displacement in from the left and top edges. The left and top text margins are pushed past those
 * lines by 4.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Внутреннее хранилище
	/// </summary>
	[StoredClass("FlowCharts.InternalStorage")]
	public class FlowChartInternalStorage : TextBlockBase
	{
		#region Extra

		/// <summary>
		/// Смещение
		/// </summary>
		protected double Displacement
		{
			get
			{
				// Example: a 100×50 block gives 0.2 × 50 = 10.
				return Math.Min(Size.X, Size.Y) * 0.2;
			}
		}

		#endregion

		public override Margins TextMargins
		{
			get
			{
				return new Margins(Displacement + 4, 4, Displacement + 4, 4);
			}
		}

		protected override void DrawContent(IDrawingContext context)
		{
			this.DrawRectangle(context, Vector2D.Empty, Size);
			this.DrawLine(context, new Vector2D(Displacement, 0), new Vector2D(Displacement, Size.Y));
			this.DrawLine(context, new Vector2D(0, Displacement), new Vector2D(Size.X, Displacement));
		}
	}
}
