/*
 * Describes a stroke as a plain polyline. It keeps the simplified polygon points, rejects strokes
 * whose segments are too short on average, and flags zigzag strokes as an eraser gesture.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Belrelio.Drawing.HandDraw
{
	/// <summary>
	/// Рисованная в произвольной форме ломаная, у которой не выявлено других свойств.
	/// </summary>
	public sealed class HandDrawPolyline : HandDrawFigure
	{
		public IList<Vector2D> Points { get; private set; }

		public bool IsEraser { get; private set; }

		/// <summary>
		/// Sums the lengths of consecutive segments, so fewer than two points give zero.
		/// </summary>
		private double CalculateLenght(IList<Vector2D> points)
		{
			double len = 0;
			for (int i = 0; i < points.Count - 1; i++)
				len += (points[i] - points[i + 1]).Length;
			return len;
		}

		protected override double CalculateDeviation(IList<Vector2D> points, IList<Vector2D> polygonPoints)
		{
			this.Points = new ReadOnlyCollection<Vector2D>(polygonPoints);

			// For example, 5 points, a total length of 40 and an accuracy of 2 give 8 < 12, so the
			// stroke is rejected.
			if (this.CalculateLenght(this.Points) / this.Points.Count < this.Accuracy * 6)
				return double.MaxValue;

			var cornerPoints = HandDrawRecognizer.FindPolygonCornerPoints(points, this.Accuracy * 2, false);
			// An eraser needs four to ten corners, found with twice the accuracy as tolerance.
			IsEraser = cornerPoints.Count >= 4 && cornerPoints.Count <= 10 && this.CheckEraserShape(cornerPoints);

			return HandDrawRecognizer.CalculatePolygonDiviation(points, Points);
		}

		private bool CheckEraserShape(IList<Vector2D> polygonPoints)
		{
			// The axis joins the midpoints of the first and last segments, and each inner segment
			// must cross it within Accuracy * 6.
			var line = new Line2D((polygonPoints[0] + polygonPoints[1]) / 2, (polygonPoints[polygonPoints.Count - 2] + polygonPoints[polygonPoints.Count - 1]) / 2);

			for (int i = 1; i < polygonPoints.Count - 2; i++)
			{
				var cross = Line2D.Cross(line, new Line2D(polygonPoints[i], polygonPoints[i + 1]));
				if (!GeometryUtilities.IsPointOnLine(polygonPoints[i], polygonPoints[i + 1], cross, this.Accuracy * 6)) return false;
			}

			return true;
		}

		public override void Process(IHandDrawFigureProcessor processor)
		{
			processor.Process(this);
		}
	}
}
