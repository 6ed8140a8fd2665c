using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Инициализатор свойств и размера для элемента QuadraticBezierConnection
    /// </summary>
    [Initializer(typeof(QuadraticBezierConnection))]
    public class QuadraticBezierConnectionInitializer : Initializer<QuadraticBezierConnection>
    {
        /// <inheritdoc />
        public override void InitProperties(QuadraticBezierConnection element)
        {
            element.StyleName = "Connection";
        }

        /// <inheritdoc />
        public override void InitPosition(QuadraticBezierConnection element, Vector2D startPoint, Vector2D endPoint)
        {
            // The ends are set to the given points, and the control point half the chord,
            // turned 60° from the start.
            element.StartPoint = startPoint;
            element.EndPoint = endPoint;
            element.ControlPoint = startPoint + (endPoint - startPoint).Rotate(Math.PI / 3) / 2;
        }

        /// <inheritdoc />
        public override void Drop(QuadraticBezierConnection element, Vector2D point)
        {
            // A dropped curve spans a 120×120 box around the drop point, with its start 60 units
            // up and left of it.
            var point1 = element.StartPoint = point - new Vector2D(60, 60);
            var point2 = element.EndPoint = point + new Vector2D(60, 60);

            element.ControlPoint = point1 + (point2 - point1).Rotate(Math.PI / 3) / 2;
        }
    }
}
