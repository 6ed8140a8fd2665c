/*
 * Sets up CubicBezierConnections with the "Connection" style. It places their end points and
 * builds two control points from the chord, one on each side of it. Drop repeats the InitPosition
 * formulas on a 120 by 120 diagonal centred on the drop point, instead of calling InitPosition.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [Initializer(typeof(CubicBezierConnection))]
    public class CubicBezierConnectionInitializer : Initializer<CubicBezierConnection>
    {
        public override void InitProperties(CubicBezierConnection element)
        {
			element.StyleName = "Connection";
        }

        /// <summary>
        /// The end points are set to the given points, and the control points from them.
        /// </summary>
        public override void InitPosition(CubicBezierConnection element, Vector2D startPoint, Vector2D endPoint)
        {
            element.StartPoint = startPoint;
            element.EndPoint = endPoint;
            // The chord is turned +60 degrees and cut to a third, then turned −60 degrees and cut
            // to two thirds. From (0,0) to (120,120), the chord is about 169.7 long, so CP1 is
            // about 56.6 from the start and CP2 about 113.1.
            element.ControlPoint1 = startPoint + (endPoint - startPoint).Rotate(Math.PI / 3) / 3;
            element.ControlPoint2 = startPoint + (endPoint - startPoint).Rotate(-Math.PI / 3) / 3 * 2;
        }

        public override void Drop(CubicBezierConnection element, Vector2D point)
        {
            // The start is the top-left and the end the bottom-right of the diagonal.
            Vector2D startPoint = element.StartPoint = point - new Vector2D(60, 60);
            Vector2D endPoint = element.EndPoint = point + new Vector2D(60, 60);
            element.ControlPoint1 = startPoint + (endPoint - startPoint).Rotate(Math.PI / 3) / 3;
            element.ControlPoint2 = startPoint + (endPoint - startPoint).Rotate(-Math.PI / 3) / 3 * 2;
        }
    }
}
