using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Инициализатор свойств и размера для элемента CubicBezierConnection
	/// </summary>
	[Initializer(typeof(CubicBezierConnection))]
	public class CubicBezierConnectionInitializer : Initializer<CubicBezierConnection>
	{
		/// <inheritdoc />
		public override void InitProperties(CubicBezierConnection element)
		{
			// This sets the style only; the position is set in InitPosition or Drop.
			element.StyleName = "Connection";
		}

		/// <inheritdoc />
		public override void InitPosition(CubicBezierConnection element, Vector2D startPoint, Vector2D endPoint)
		{
			// The ends are set to the given points, and the control points a third and two thirds
			// along the chord, turned +60° and -60°.
			element.StartPoint = startPoint;
			element.EndPoint = endPoint;
			element.ControlPoint1 = startPoint + (endPoint - startPoint).Rotate(Math.PI / 3) / 3;
			element.ControlPoint2 = startPoint + (endPoint - startPoint).Rotate(-Math.PI / 3) / 3 * 2;
        }

		/// <inheritdoc />
		public override void Drop(CubicBezierConnection element, Vector2D point)
		{
			// A dropped curve spans a 120×120 box centred on the drop point.
			var point1 = element.StartPoint = point - new Vector2D(60, 60);
			var point2 = element.EndPoint = point + new Vector2D(60, 60);

			element.ControlPoint1 = point1 + (point2 - point1).Rotate(Math.PI / 3) / 3;

			element.ControlPoint2 = point1 + (point2 - point1).Rotate(-Math.PI / 3) / 3 * 2;
		}
	}
}
