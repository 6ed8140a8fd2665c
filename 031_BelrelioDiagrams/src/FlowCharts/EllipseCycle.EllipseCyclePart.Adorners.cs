/*
 * Supplies four draggable handle points for an ellipse cycle. One point sets the two ellipse radii
 * directly on the cycle. The other three points are forwarded to the first child part, through
 * FirstPart. Each getter and setter pair is registered in GetAdorners after the base handles. The
 * getter places the handle and the setter turns a dragged position back into element values. When
 * there is no usable first part, the three arrow getters fall back to the cycle centre and the
 * arrow setters do nothing.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [AdornersProvider(typeof(EllipseCycle))]
    public class EllipseCycleAdornersProvider : AdornersProvider<EllipseCycle>
    {
        public override void GetAdorners(EllipseCycle element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            // The last argument is a comma-separated list of EllipseCycle property names built
            // with nameof, so renaming a property keeps these strings in step; the three arrow
            // points share an identical list.
            this.AddAdornerPoint(adorners, element, GetEllipseRadiusControlPoint, SetEllipseRadiusControlPoint, nameof(EllipseCycle.Center) + "," + nameof(EllipseCycle.Radius) + "," + nameof(EllipseCycle.StartAngle) + "," + nameof(EllipseCycle.EllipseRadiusX) + "," + nameof(EllipseCycle.EllipseRadiusY));
            this.AddAdornerPoint(adorners, element, GetArrowWidthControlPoint, SetArrowWidthControlPoint, nameof(EllipseCycle.Center) + "," + nameof(EllipseCycle.Radius) + "," + nameof(EllipseCycle.StartAngle) + ","+nameof(EllipseCycle.ArrowWidth) + "," + nameof(EllipseCycle.ArrowTotalLength) + "," + nameof(EllipseCycle.ArrowCapLength) + "," + nameof(EllipseCycle.ArrowCapWidth));
            this.AddAdornerPoint(adorners, element, GetArrowTotalLengthControlPoint, SetArrowTotalLengthControlPoint, nameof(EllipseCycle.Center) + "," + nameof(EllipseCycle.Radius) + "," + nameof(EllipseCycle.StartAngle) + "," + nameof(EllipseCycle.ArrowWidth) + "," + nameof(EllipseCycle.ArrowTotalLength) + "," + nameof(EllipseCycle.ArrowCapLength) + "," + nameof(EllipseCycle.ArrowCapWidth));
            this.AddAdornerPoint(adorners, element, GetArrowCapControlPoint, SetArrowCapControlPoint, nameof(EllipseCycle.Center) + "," + nameof(EllipseCycle.Radius) + "," + nameof(EllipseCycle.StartAngle) + "," + nameof(EllipseCycle.ArrowWidth) + "," + nameof(EllipseCycle.ArrowTotalLength) + "," + nameof(EllipseCycle.ArrowCapLength) + "," + nameof(EllipseCycle.ArrowCapWidth));
        }



        /// <summary>
        /// Places the handle at the point on the ring at StartAngle, offset by each ellipse radius
        /// scaled by 1/√2; with radii 10 and 20 the offset is about (7.07, 14.14).
        /// </summary>
        public Vector2D GetEllipseRadiusControlPoint(EllipseCycle element)
        {
            var startAngle = element.StartAngle;
            var r = element.Radius;
            var ellipseRadiusX = element.AbsoluteEllipseRadiusX;
            var ellipseRadiusY = element.AbsoluteEllipseRadiusY;
            // 1/√2 (about 0.7071) is cos and sin of 45 degrees, so the offset lands where a
            // 45-degree diagonal meets an axis-aligned ellipse with these radii.
            var rr = 1 / Math.Sqrt(2);
            return element.Center+Vector2D.FromPolar(r, startAngle)+new Vector2D(ellipseRadiusX*rr,ellipseRadiusY*rr);
        }

        /// <summary>
        /// Inverts GetEllipseRadiusControlPoint: the drag offset from the ring point is divided by
        /// 1/√2, so an offset of (7.07, 14.14) gives back radii 10 and 20.
        /// </summary>
        public void SetEllipseRadiusControlPoint(EllipseCycle element, Vector2D value)
        {
            // A ring radius under 1e-9 in magnitude ignores the drag and leaves both ellipse radii
            // unchanged.
            if (Math.Abs(element.Radius) < 1.0E-09)
                return;
            var startAngle = element.StartAngle;
            var r = element.Radius;
            var rr = 1 / Math.Sqrt(2);
            // Signed difference, so dragging left of or above the ring point yields negative
            // values, which are stored as they are.
            var d=value - element.Center - Vector2D.FromPolar(r, startAngle);
            element.AbsoluteEllipseRadiusX = d.X / rr;
            element.AbsoluteEllipseRadiusY = d.Y / rr;
        }




        /// <summary>
        /// The three arrow handles delegate their positions to the first part, and the cycle itself
        /// stores none of them.
        /// </summary>
        public Vector2D GetArrowWidthControlPoint(EllipseCycle element)
        {
            var part = this.FirstPart(element);
            return part?.ArrowWidthControlPoint ?? element.Center;
        }

        /// <summary>
        /// Without a first part the drag is dropped silently.
        /// </summary>
        public void SetArrowWidthControlPoint(EllipseCycle element, Vector2D value)
        {
            var part = this.FirstPart(element);
            if (part == null)
                return;
            part.ArrowWidthControlPoint = value;
        }


        public Vector2D GetArrowTotalLengthControlPoint(EllipseCycle element)
        {
            var part = this.FirstPart(element);
            return part?.ArrowTotalLengthControlPoint ?? element.Center;
        }

        public void SetArrowTotalLengthControlPoint(EllipseCycle element, Vector2D value)
        {
            var part = this.FirstPart(element);
            if (part == null)
                return;
            part.ArrowTotalLengthControlPoint = value;
        }


        public Vector2D GetArrowCapControlPoint(EllipseCycle element)
        {
            var part = this.FirstPart(element);
            return part?.ArrowCapControlPoint ?? element.Center;
        }

        public void SetArrowCapControlPoint(EllipseCycle element, Vector2D value)
        {
            var part = this.FirstPart(element);
            if (part == null)
                return;
            part.ArrowCapControlPoint = value;
        }



        /// <summary>
        /// Returns null when Elements is null or empty, or when the first item is not an
        /// EllipseCyclePart; only index 0 is ever consulted.
        /// </summary>
        private EllipseCyclePart FirstPart(EllipseCycle element)
        {
            if (element.Elements == null || element.Elements.Count == 0)
                return null;
            return element.Elements[0] as EllipseCyclePart;
        }

    }
}
