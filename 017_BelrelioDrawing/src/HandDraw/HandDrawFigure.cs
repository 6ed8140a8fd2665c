using System.Collections.Generic;

namespace Belrelio.Drawing.HandDraw
{
	/// <summary>
	/// Рисованная в произвольной форме фигура.
	/// </summary>
	public abstract class HandDrawFigure
	{
		internal HandDrawFigure()
		{

		}

		/// <summary>
		/// Ограничивающий прямоугольник.
		/// </summary>
		public Rectangle2D Bounds { get; private set; }

		/// <summary>
		/// Замкнутая ли фигура.
		/// </summary>
		public bool IsClosed { get; private set; }

		/// <summary>
		/// Отклонение фигуры от стандартизированной формы.
		/// </summary>
		public double Deviation { get; private set; }

		public double Accuracy { get; private set; }

		/// <summary>
		/// State must be set before CalculateDeviation, because subclasses read IsClosed, Bounds
		/// and Accuracy from it.
		/// </summary>
		internal void Calculate(IList<Vector2D> points, IList<Vector2D> polygonPoints, Rectangle2D bounds, bool isClosed, double accuracy)
		{
			this.IsClosed = isClosed;
			this.Bounds = bounds;
			this.Accuracy = accuracy;
			this.Deviation = CalculateDeviation(points, polygonPoints);
		}

		/// <summary>
		/// Lower means a better fit; double.MaxValue marks a figure that cannot match.
		/// </summary>
		protected abstract double CalculateDeviation(IList<Vector2D> points, IList<Vector2D> polygonPoints);

		public abstract void Process(IHandDrawFigureProcessor processor);
	}
}
