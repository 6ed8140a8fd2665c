/*
 * Scores a closed stroke against the ellipse inscribed in its bounding box, as the
 * root-mean-square distance from the stroke to that ellipse, divided by 1.2.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.HandDraw
{
	/// <summary>
	/// Рисованный в произвольной форме эллипс.
	/// </summary>
	public sealed class HandDrawEllipse : HandDrawFigure
	{
		protected override double CalculateDeviation(IList<Vector2D> points, IList<Vector2D> polygonPoints)
		{
			if (this.IsClosed == false)
				return double.MaxValue;

			Vector2D center = Bounds.Center;

			double sum = 0;
			foreach (var p in points)
			{
				// Each point is compared with the ellipse point at the same angle from the box
				// center; for example, a 100 by 50 box gives radii 50 and 25.
				double angle = (p - center).Angle;

				Vector2D curvePoint = new Vector2D(center.X + this.Bounds.Width / 2 * Math.Cos(angle), center.Y + this.Bounds.Height / 2 * Math.Sin(angle));
				double len = (curvePoint - p).Length;

				sum += len * len;
			}

			return (Math.Sqrt(sum / points.Count)) / 1.2;
		}

		public override void Process(IHandDrawFigureProcessor processor)
		{
			processor.Process(this);
		}
	}
}
