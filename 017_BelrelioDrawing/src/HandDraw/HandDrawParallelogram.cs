/*
 * Builds the ideal parallelogram for a closed four-corner stroke, which HandDrawPolygonBase then
 * compares with the stroke. The top edge is shifted right by an offset taken from the drawn
 * corners, and the bottom edge is shifted left by the same amount.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.HandDraw
{
	/// <summary>
	/// Рисованный в произвольной форме параллелограмм.
	/// </summary>
	public sealed class HandDrawParallelogram : HandDrawPolygonBase
	{
		protected override int CornersCount
		{
			get
			{
				return 4;
			}
		}

		protected override List<Vector2D> GetDesiredCorners(IList<Vector2D> points, IList<Vector2D> polygonPoints)
		{
			// Only vertices lying within Accuracy / 2 of the top of the bounds are candidates for
			// the shifted top-left corner.
			var vectors = from v in polygonPoints
						  where Math.Abs(v.Y - this.Bounds.Top) < Accuracy / 2
						  select v;

			this.bx1 = vectors.GetBestMatch((p1, p2) => p1.X < p2.X).X - Bounds.Left;

			// An offset under twice the accuracy makes the polygon nearly a rectangle, so Exclude
			// makes the base class reject this figure.
			this.Exclude = Math.Abs(this.bx1) < this.Accuracy * 2;

			var poly = new List<Vector2D>()
			{
				new Vector2D(this.Bounds.Left + this.bx1, this.Bounds.Top),
				new Vector2D(this.Bounds.Right, this.Bounds.Top),
				new Vector2D(this.Bounds.Right - this.bx1, this.Bounds.Bottom),
				new Vector2D(this.Bounds.Left, this.Bounds.Bottom),
			};

			return poly;
		}

		double bx1;

		public override void Process(IHandDrawFigureProcessor processor)
		{
			processor.Process(this);
		}
	}
}
