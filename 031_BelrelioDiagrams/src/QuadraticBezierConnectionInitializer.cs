using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Initializer for <see cref="QuadraticBezierConnection"/>.
    /// </summary>
	[Initializer(typeof(QuadraticBezierConnection))]
	public class QuadraticBezierConnectionInitializer : Initializer<QuadraticBezierConnection>
	{
		/// <inheritdoc/>
		public override void InitProperties(QuadraticBezierConnection element)
		{
            element.StyleName = "Connection";
        }

		/// <inheritdoc/>
		public override void InitPosition(QuadraticBezierConnection element, Vector2D startPoint, Vector2D endPoint)
		{
			// The ends are set to the given points, and the control point from them.
			element.StartPoint = startPoint;
			element.EndPoint = endPoint;
			element.ControlPoint = startPoint + (endPoint - startPoint).Rotate(Math.PI / 3) / 2;
		}

		/// <inheritdoc/>
		public override void Drop(QuadraticBezierConnection element, Vector2D point)
		{
            // A dropped curve spans 120 by 120 units, centred on the drop point.
            Vector2D startPoint = element.StartPoint = point - new Vector2D(60, 60);
            Vector2D endPoint = element.EndPoint = point + new Vector2D(60, 60);
            // The same 60-degree rule as the transformer. For a drop at (100,100) the ends are
            // (40,40) and (160,160).
            element.ControlPoint = startPoint + (endPoint - startPoint).Rotate(Math.PI / 3) / 2;
        }
	}
}
