/*
 * Draws a regular polygon by collecting GetVertexPoint for each index from 0 to Sides - 1 and
 * passing the vertices, in that order, to DrawPolygon.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
	/// <summary>
	/// Regular polygon
	/// </summary>
	[StoredClass("Diagrams.NGon")]
	public class NGon : NGonBase
	{
		private List<Vector2D> GetPoints()
		{
			var points = new List<Vector2D>();
			for (int i = 0; i < Sides; i++)
			{
				points.Add(GetVertexPoint(i));
			}
			return points;
		}

		/// <inheritdoc/>
		protected override void DrawContent(IDrawingContext context)
		{
			this.DrawPolygon(context, GetPoints());
		}
	}
}
