/*
 * Rejects open strokes and strokes with the wrong corner count, asks a subclass for the ideal
 * corners, and returns the stroke's deviation from that polygon.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing.HandDraw
{
	public abstract class HandDrawPolygonBase : HandDrawFigure
	{
		protected virtual int CornersCount { get; private set; }

		protected bool Exclude
		{
			get;
			set;
		}

		protected abstract List<Vector2D> GetDesiredCorners(IList<Vector2D> points, IList<Vector2D> polygonPoints);

		protected override double CalculateDeviation(IList<Vector2D> points, IList<Vector2D> polygonPoints)
		{
			if (this.IsClosed == false || polygonPoints.Count != this.CornersCount)
				return double.MaxValue;

			var poly = this.GetDesiredCorners(points, polygonPoints);

			// Exclude is set inside GetDesiredCorners, so it must be read only after that call.
			if (this.Exclude)
				return double.MaxValue;

			return HandDrawRecognizer.CalculatePolygonDiviation(points, poly);
		}
	}
}
