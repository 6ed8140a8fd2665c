/*
 * Supplies editing adorners for a cubic Bézier connection: the base set, one draggable point for
 * each control point, and a text-position adorner. The getter and setter pairs are passed to
 * AddAdornerPoint as delegates that read and write ControlPoint1 and ControlPoint2.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Провайдер адорнеров кубической кривой Безье
    /// </summary>
    [AdornersProvider(typeof(CubicBezierConnection))]
    public class CubicBezierConnectionAdornersProvider : AdornersProvider<CubicBezierConnection>
    {
        /// <inheritdoc />
        public override void GetAdorners(CubicBezierConnection element, IList<Adorner> adorners)
        {
            // The base adorners are added first, so the control-point and text adorners follow
            // them in the list.
            base.GetAdorners(element, adorners);
            // показываем адорнеры контрольных точек
            this.AddAdornerPoint(adorners, element, GetFirstControlPoint, SetFirstControlPoint, "StartPoint,EndPoint");
            this.AddAdornerPoint(adorners, element, GetSecondControlPoint, SetSecondControlPoint, "StartPoint,EndPoint");

            adorners.Add(new ConnectionTextPositionAdorner(Container, element));
        }

        /// <summary>
        /// Первая контрольная точка
        /// </summary>
        /// <param name="element">Элемент</param>
        public Vector2D GetFirstControlPoint(CubicBezierConnection element)
        {
            return element.ControlPoint1;
        }

        /// <summary>
        /// Setter paired with GetFirstControlPoint. It writes the adorner's position into
        /// ControlPoint1 unchanged.
        /// </summary>
        public void SetFirstControlPoint(CubicBezierConnection element, Vector2D value)
        {
            element.ControlPoint1 = value;
        }

        /// <summary>
        /// Вторая контрольная точка
        /// </summary>
        /// <param name="element">Элемент</param>
        public Vector2D GetSecondControlPoint(CubicBezierConnection element)
        {
            return element.ControlPoint2;
        }

        /// <summary>
        /// Setter paired with GetSecondControlPoint. It writes the adorner's position into
        /// ControlPoint2 unchanged.
        /// </summary>
        public void SetSecondControlPoint(CubicBezierConnection element, Vector2D value)
        {
            element.ControlPoint2 = value;
        }

    }
}
