/*
 * Provides four draggable handles for an EllipseCycle. One handle sets the ellipse radii. Three
 * handles set the arrow shape of the first part. GetAdorners registers each handle as a
 * getter/setter pair with the adorner list. Each getter turns element state into a handle
 * position. Each setter turns a dragged position back into element properties. The three arrow
 * handles forward to the first child, found through FirstPart, so they only work when that child
 * is an EllipseCyclePart.
 */
using System;
using Belrelio;
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.FlowCharts
{
    [AdornersProvider(typeof(EllipseCycle))]
    public class EllipseCycleAdornersProvider : AdornersProvider<EllipseCycle>
    {
        public override void GetAdorners(EllipseCycle element, IList<Adorner> adorners)
        {
            
            base.GetAdorners(element, adorners);
            // Each handle gets a getter, a setter and a comma-separated list of property names.
            // For this handle, the list names exactly the properties its getter reads.
            adorners.AddAdornerPoint(this, element, GetEllipseRadiusControlPoint, SetEllipseRadiusControlPoint, "Center,Radius,StartAngle,EllipseRadiusX,EllipseRadiusY");
           adorners.AddAdornerPoint(this, element, GetArrowWidthControlPoint, SetArrowWidthControlPoint, "Center,Radius,StartAngle,ArrowWidth,ArrowTotalLength,ArrowCapLength,ArrowCapWidth");
           adorners.AddAdornerPoint(this, element, GetArrowTotalLengthControlPoint, SetArrowTotalLengthControlPoint, "Center,Radius,StartAngle,ArrowWidth,ArrowTotalLength,ArrowCapLength,ArrowCapWidth");
           adorners.AddAdornerPoint(this, element, GetArrowCapControlPoint, SetArrowCapControlPoint, "Center,Radius,StartAngle,ArrowWidth,ArrowTotalLength,ArrowCapLength,ArrowCapWidth");
        }

        #region EllipseRadius

        public Vector2D GetEllipseRadiusControlPoint(EllipseCycle element)
        {
            var alpha = element.StartAngle;
            var r = element.Radius;
            var rx = element.AbsoluteEllipseRadiusX;
            var ry = element.AbsoluteEllipseRadiusY;
            // 1/√2 is the sine and cosine of 45°. The handle therefore sits on the diagonal of the
            // radii, offset from the point at StartAngle on the cycle. For example, with rx = 10
            // and ry = 20 the offset is about (7.07, 14.14).
            var sin = 1 / Math.Sqrt(2);
            return element.Center + Vector2D.FromPolar(r, alpha) + new Vector2D(rx * sin, ry * sin);
        }

        /// <summary>
        /// This inverts the getter. It removes Center and the polar point, then divides by 1/√2,
        /// which is the same as multiplying by √2. For example, an offset of (7.07, 14.14) gives
        /// back radii of 10 and 20. No clamping is applied, so dragging past the anchor stores
        /// negative values.
        /// </summary>
        public void SetEllipseRadiusControlPoint(EllipseCycle element, Vector2D value)
        {
            // When Radius is within 1e-9 of zero, the drag is ignored and both radii stay
            // unchanged. The getter has no such check.
            if (Math.Abs(element.Radius) < 1e-9)
            {
                return;
            }
            
            var alpha = element.StartAngle;
            var r = element.Radius;
            var sin = 1 / Math.Sqrt(2);
            var location = value - element.Center - Vector2D.FromPolar(r, alpha);
            element.AbsoluteEllipseRadiusX = location.X / sin;
            element.AbsoluteEllipseRadiusY = location.Y / sin;
        }

        #endregion

        #region Arrow properties

        /// <summary>
        /// When there is no usable first part, the three arrow getters return Center and their
        /// setters do nothing. The handle position is then simply delegated to the part.
        /// </summary>
        public Vector2D GetArrowWidthControlPoint(EllipseCycle element)
        {
            var firstPart = FirstPart(element);
            if (firstPart == null)
            {
                return element.Center;
            }

            return firstPart.ArrowWidthControlPoint;
        }

        public void SetArrowWidthControlPoint(EllipseCycle element, Vector2D value)
        {
            var firstPart = FirstPart(element);
            if (firstPart == null)
            {
                return;
            }

            firstPart.ArrowWidthControlPoint = value;
        }

        public Vector2D GetArrowTotalLengthControlPoint(EllipseCycle element)
        {
            var firstPart = FirstPart(element);
            if (firstPart == null)
            {
                return element.Center;
            }

            return firstPart.ArrowTotalLengthControlPoint;
        }

        public void SetArrowTotalLengthControlPoint(EllipseCycle element, Vector2D value)
        {
            var firstPart = FirstPart(element);
            if (firstPart == null)
            {
                return;
            }

            firstPart.ArrowTotalLengthControlPoint = value;
        }

        public Vector2D GetArrowCapControlPoint(EllipseCycle element)
        {
            var firstPart = FirstPart(element);
            if (firstPart == null)
            {
                return element.Center;
            }

            return firstPart.ArrowCapControlPoint;
        }

        public void SetArrowCapControlPoint(EllipseCycle element, Vector2D value)
        {
            var firstPart = FirstPart(element);
            if (firstPart == null)
            {
                return;
            }
            
            firstPart.ArrowCapControlPoint = value;
        }

        #endregion

        /// <summary>
        /// Returns null when Elements is null or empty. The `as` cast also returns null when the
        /// first element is some other type. Only index 0 is ever consulted.
        /// </summary>
        private EllipseCyclePart FirstPart(EllipseCycle element)
        {
            if (element.Elements == null || element.Elements.Count == 0)
            {
                return null;
            }

            return element.Elements[0] as EllipseCyclePart;
        }
    }
}
