/*
 * Scores how closely a closed stroke with four corners matches a diamond whose vertices lie at the
 * midpoints of its bounding box sides.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing.HandDraw
{
	/// <summary>
	/// Рисованный в произвольной форме ромб.
	/// </summary>
	public sealed class HandDrawDiamond : HandDrawFigure
	{
		protected override double CalculateDeviation(IList<Vector2D> points, IList<Vector2D> polygonPoints)
		{
			// Open strokes and polygons without exactly four corners get the largest possible
			// deviation.
			if (this.IsClosed == false || polygonPoints.Count != 4)
				return double.MaxValue;

			// Vertices are fractions of the bounds, clockwise from the top edge midpoint.
			IList<Vector2D> statisticalPoints = new List<Vector2D>()
			{
				new Vector2D(0.5,0), 
				new Vector2D(1,0.5), 
				new Vector2D(0.5,1), 
				new Vector2D(0,0.5), 
			};

			return HandDrawRecognizer.CalculatePolygonNDiviation(points, statisticalPoints, this.Bounds);
		}

		public override void Process(IHandDrawFigureProcessor processor)
		{
			processor.Process(this);
		}
	}
}
