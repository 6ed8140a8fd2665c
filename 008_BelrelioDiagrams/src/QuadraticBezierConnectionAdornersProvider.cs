/*
 * Supplies editing adorners for a quadratic Bézier connection: the base set, a draggable adorner
 * for its one control point, and a text-position adorner. GetControlPoint and SetControlPoint are
 * handed to AddAdornerPoint as the delegates that read and write ControlPoint.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Провайдер адорнеров квадратической кривой Безье
    /// </summary>
    [AdornersProvider(typeof(QuadraticBezierConnection))]
    public class QuadraticBezierConnectionAdornersProvider : AdornersProvider<QuadraticBezierConnection>
    {
        /// <inheritdoc />
        public override void GetAdorners(QuadraticBezierConnection element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            // показываем адорнер контрольной точки
            this.AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, "StartPoint,EndPoint");

            adorners.Add(new ConnectionTextPositionAdorner(Container, element));
        }

        /// <summary>
        /// Контрольная точка
        /// </summary>
        /// <param name="element">Элемент</param>
        public Vector2D GetControlPoint(QuadraticBezierConnection element)
        {
            return element.ControlPoint;
        }

        /// <summary>
        /// Writes the adorner's position straight into ControlPoint, with no snapping or clamping
        /// here.
        /// </summary>
        public void SetControlPoint(QuadraticBezierConnection element, Vector2D value)
        {
            element.ControlPoint = value;
        }
    }
}
