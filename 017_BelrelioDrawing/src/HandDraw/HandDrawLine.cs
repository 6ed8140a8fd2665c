using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.HandDraw
{
	/// <summary>
	/// Рисованная в произвольной форме полилиния, представляющая из себя прямую линию.
	/// </summary>
	public sealed class HandDrawLine : HandDrawFigure
	{
		/// <summary>
		/// Точка начала прямой.
		/// </summary>
		public Vector2D StartPoint
		{
			get;
			private set;
		}

		/// <summary>
		/// Точка конца прямой.
		/// </summary>
		public Vector2D EndPoint
		{
			get;
			private set;
		}

		protected override double CalculateDeviation(IList<Vector2D> points, IList<Vector2D> polygonPoints)
		{
			// The endpoints are the stroke's first and last raw points; an empty list throws.
			this.StartPoint = points.First();
			this.EndPoint = points.Last();

			IList<Vector2D> statisticalPoints = new List<Vector2D>()
			{
				this.StartPoint, this.EndPoint
			};

			// Doubled so that a line is chosen only when it clearly beats the other candidates.
			return HandDrawRecognizer.CalculatePolygonDiviation(points, statisticalPoints) * 2;
		}

		public override void Process(IHandDrawFigureProcessor processor)
		{
			processor.Process(this);
		}
	}
}
