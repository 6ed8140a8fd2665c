/*
 * Gives a CubicBezierConnection handles for its two control points, which are read and written
 * directly, plus a handle for its text position. Both control handles pass "StartPoint,EndPoint"
 * as their property list.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [AdornersProvider(typeof(CubicBezierConnection))]
    public class CubicBezierConnectionAdornersProvider : AdornersProvider<CubicBezierConnection>
    {
        public override void GetAdorners(CubicBezierConnection element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, GetFirstControlPoint, SetFirstControlPoint, "StartPoint,EndPoint");
            this.AddAdornerPoint(adorners, element, GetSecondControlPoint, SetSecondControlPoint, "StartPoint,EndPoint");
            // Added after the control handles. It hides itself while the connection has no text.
            adorners.Add(new ConnectionTextPositionAdorner(Container, element));
        }

        public Vector2D GetFirstControlPoint(CubicBezierConnection element)
        {
            return element.ControlPoint1;
        }

        public void SetFirstControlPoint(CubicBezierConnection element, Vector2D value)
        {
            element.ControlPoint1 = value;
        }

        public Vector2D GetSecondControlPoint(CubicBezierConnection element)
        {
            return element.ControlPoint2;
        }

        public void SetSecondControlPoint(CubicBezierConnection element, Vector2D value)
        {
            element.ControlPoint2 = value;
        }
    }
}
