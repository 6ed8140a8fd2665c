/*
 * Adds three drag handles to a BentArrow: one for the bend control point, one for the head and one
 * for the width. All three are registered with the same six property names. Apart from
 * GetControlPoint, each accessor first checks that start and end are more than 1e-9 apart. On a
 * degenerate line the getters return the start point and the setters ignore the drag. The head and
 * width handles are derived from a control point through BentArrow.GetHead1 and GetHead2, so
 * moving the bend moves them as well.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [AdornersProvider(typeof(BentArrow))]
    public class BentArrowAdornersProvider : AdornersProvider<BentArrow>
    {
        public override void GetAdorners(BentArrow element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            this.AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, LineElementBase.StartPointPropertyName + "," + LineElementBase.EndPointPropertyName + "," +
                                           BentArrow.HeadAnglePropertyName + "," + BentArrow.ArrowWidthPropertyName + "," + BentArrow.HeadLengthPropertyName + "," +
                                           BentArrow.ControlPointPropertyName);
            this.AddAdornerPoint(adorners, element, GetHeadControlPoint, SetHeadControlPoint, LineElementBase.StartPointPropertyName + "," + LineElementBase.EndPointPropertyName + "," +
                                           BentArrow.HeadAnglePropertyName + "," + BentArrow.ArrowWidthPropertyName + "," + BentArrow.HeadLengthPropertyName + "," +
                                           BentArrow.ControlPointPropertyName);
            this.AddAdornerPoint(adorners, element, GetWidthControlPoint, SetWidthControlPoint, LineElementBase.StartPointPropertyName + "," + LineElementBase.EndPointPropertyName + "," +
                                           BentArrow.HeadAnglePropertyName + "," + BentArrow.ArrowWidthPropertyName + "," + BentArrow.HeadLengthPropertyName + "," +
                                           BentArrow.ControlPointPropertyName);
        }

        public Vector2D GetControlPoint(BentArrow element)
        {
            return element.ActualControlPoint;
        }

        public void SetControlPoint(BentArrow element, Vector2D value)
        {
            Vector2D start = element.StartPoint;
            Vector2D end = element.EndPoint;
            if ((start - end).Length < 1e-9)
                return;

            // Projects the dragged point onto the start–end line and finds its parameter. A value
            // below 0 means the projection lies before the start, and a value above 1 means it
            // lies past the end.
            var projection = value.GetProjection(element.StartPoint, element.EndPoint);
            var param = GeometryUtilities.GetParamOfPointOnLine(start, end, projection);
            if (param < 0 || param > 1)
            {
                // Beyond an endpoint, the drag is refused when the angle at that endpoint between
                // the dragged point and its projection is at most 5 degrees. Example: start (0,0),
                // end (100,0), drag to (150,2). The parameter is 1.5 and the angle at the end is
                // about 2.3 degrees, so the control point stays put.
                if (Math.Abs(GeometryUtilities.ConvertToDegrees(GeometryUtilities.GetAngleBy3Points(value,
                        param < 0 ? start : end, projection))) <= 5)
                    return;
            }

            element.ActualControlPoint = value;
        }

        public Vector2D GetHeadControlPoint(BentArrow element)
        {
            var line = element.StartPoint - element.EndPoint;
            if (line.Length < 1e-9)
            {
                return element.StartPoint;
            }
            // For a round arrow, the handle comes from the direction toward RoundControlPoint with
            // the head angle negated. Otherwise the direction from the end point to
            // ActualControlPoint is rotated by ActualHeadAngle and scaled to HeadLength.
            if (element.IsRound)
            {
                return BentArrow.GetHead1(element.EndPoint, element.RoundControlPoint - element.EndPoint,
                    -element.ActualHeadAngle, element.HeadLength);
            }

            var head = element.ActualControlPoint - element.EndPoint;
            head = head.Rotate(element.ActualHeadAngle);
            Vector2D p1 = head.GetNormalized() * element.HeadLength;
            return element.EndPoint + p1;
        }

        public void SetHeadControlPoint(BentArrow element, Vector2D value)
        {
            // HeadLength becomes the distance from the end point to the dragged point. A drag onto
            // the end point itself is ignored, so this handle cannot set a zero length.
            double newLength = (value - element.EndPoint).Length;
            var line = element.StartPoint - element.EndPoint;
            if (newLength < 1e-9 ||
                line.Length < 1e-9)
            {
                return;
            }
            element.HeadLength = newLength;
            // The angle is measured at the end point, between the dragged point and
            // GeneralControlPoint.
            element.ActualHeadAngle = GeometryUtilities.GetAngleBy3Points(value, element.EndPoint, element.GeneralControlPoint);
        }

        public Vector2D GetWidthControlPoint(BentArrow element)
        {
            var line = element.StartPoint - element.EndPoint;
            if (line.Length < 1e-9)
            {
                return element.StartPoint;
            }
            // On a double-sided arrow, the handle is placed with GetHead2 at the start point,
            // using the head angle, head length and width. Otherwise GetHead1 turns the direction
            // from the start toward GeneralControlPoint by −90 degrees and goes out half the
            // width.
            if (element.DoubleSided)
            {
                return BentArrow.GetHead2(element.StartPoint, element.GeneralControlPoint - element.StartPoint,
                    -element.ActualHeadAngle, element.HeadLength, element.ArrowWidth);
            }

            return BentArrow.GetHead1(element.StartPoint, element.GeneralControlPoint - element.StartPoint,
                -Math.PI / 2, element.ArrowWidth / 2);
        }

        public void SetWidthControlPoint(BentArrow element, Vector2D value)
        {
            var line = element.StartPoint - element.EndPoint;
            if (line.Length < 1e-9)
            {
                return;
            }
            // Width is twice the distance from the dragged point to the line through the start
            // point and GeneralControlPoint, which matches the half-width offset of the
            // single-sided getter. Example: a drag 7 units from that line gives ArrowWidth 14.
            element.ArrowWidth = GeometryUtilities.GetDistanceToLine(value, element.StartPoint, element.GeneralControlPoint) * 2;
        }
    }
}
