/*
 * Adds three drag handles to a bent arrow. They edit the bend control point, the head's length and
 * angle, and the shaft width. The points are used directly, with no coordinate conversion. Every
 * setter does nothing when the start and end points coincide, because no direction can be found
 * then. The head and width handles are worked out from the end and start points toward the control
 * point, so moving the bend also moves them. All three handles list the same trigger properties.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Diagrams;
using System.Windows.Controls;
using System.Windows;
using FrameworkElement = System.Windows.FrameworkElement;

namespace Belrelio.Diagrams
{
    [AdornersProvider(typeof(BentArrow))]
    public class BentArrowAdornersProvider : AdornersProvider<BentArrow>
    {
        public override void GetAdorners(BentArrow element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            #region Control Point

            adorners.AddAdornerPoint(this, element, GetControlPoint, SetControlPoint, 
                "StartPoint,EndPoint,HeadAngle,ArrowWidth,HeadLength,ControlPoint");

            #endregion

            #region Head Control Point

            adorners.AddAdornerPoint(this, element,
                GetHeadControlPoint, SetHeadControlPoint, "StartPoint,EndPoint,HeadAngle,ArrowWidth,HeadLength,ControlPoint");

            #endregion

            #region Width Control Point

            adorners.AddAdornerPoint(this, element,
                GetWidthControlPoint, SetWidthControlPoint, "StartPoint,EndPoint,HeadAngle,ArrowWidth,HeadLength,ControlPoint");
            
            #endregion
        }

        public Vector2D GetControlPoint(BentArrow element)
        {
            return element.ActualControlPoint;
        }

        public void SetControlPoint(BentArrow element, Vector2D value)
        {
            if ((element.StartPoint - element.EndPoint).Length < 1E-9)
            {
                return;
            }

            // The point is projected onto the start–end line so the code can tell whether it lies
            // between the two ends.
            Vector2D projection = value.GetProjection(element.StartPoint, element.EndPoint);

            double param = GeometryUtilities.GetParamOfPointOnLine(element.StartPoint, element.EndPoint, projection);
            
            // Beyond either end, the point is accepted only if the angle at that end is over 5
            // degrees. For example, with start (0,0) and end (10,0), the point (12,1) is about 27°
            // off and is accepted. The point (20,0.5) is about 3° off and is dropped, so the bend
            // cannot fold nearly flat onto the line's extension.
            if (param < 0 || param > 1)
            {
                double width = GeometryUtilities.ConvertToDegrees(
                    GeometryUtilities.GetAngleBy3Points(value, param < 0 ? element.StartPoint : element.EndPoint, projection));

                if (Math.Abs(width) > 5)
                {
                    element.ActualControlPoint = value;
                }
            }
            else
            {
                element.ActualControlPoint = value;
            }
        }

        public Vector2D GetHeadControlPoint(BentArrow element)
        {
            Vector2D result;

            Vector2D vec1 = element.StartPoint - element.EndPoint;

            if (vec1.Length < 1E-9)
            {
                return element.StartPoint;
            }

            // A round arrow takes its head from RoundControlPoint through GetHead1, with the head
            // angle negated.
            if (element.IsRound)
            {
                return BentArrow.GetHead1(element.EndPoint, element.RoundControlPoint - element.EndPoint,
                    -element.ActualHeadAngle, element.HeadLength);
            }
            else
            {
                Vector2D vec2 = element.ActualControlPoint - element.EndPoint;

                // This turns the direction from the end toward the control point by the head angle
                // and scales it to HeadLength.
                result = vec2.Rotate(element.ActualHeadAngle).GetNormalized() * element.HeadLength;

                return element.EndPoint + result;
            }
        }

        public void SetHeadControlPoint(BentArrow element, Vector2D value)
        {
            double normalUnitLength;
            Vector2D normalVec = value - element.EndPoint;
            normalUnitLength = normalVec.Length;

            // A handle on the end point would give a zero length and no angle, so it is ignored.
            if (normalUnitLength < 1E-9 || (element.StartPoint - element.EndPoint).Length < 1E-9)
            {
                return;
            }

            // The distance from the end point becomes the head length. The angle comes from
            // GetAngleBy3Points on the handle, the end point and GeneralControlPoint.
            element.HeadLength = normalUnitLength;
            element.ActualHeadAngle = GeometryUtilities.GetAngleBy3Points(value, element.EndPoint, element.GeneralControlPoint);
        }

        public Vector2D GetWidthControlPoint(BentArrow element)
        {
            if ((element.StartPoint - element.EndPoint).Length < 1E-9)
            {
                return element.StartPoint;
            }

            if (element.DoubleSided)
            {
                return BentArrow.GetHead2(element.StartPoint, element.GeneralControlPoint - element.StartPoint,
                    -element.ActualHeadAngle, element.HeadLength, element.ArrowWidth);
            }
            else
            {
                // For a single-sided arrow, the handle sits at half the width along the −π/2 turn
                // from the start toward GeneralControlPoint.
                return BentArrow.GetHead1(element.StartPoint, element.GeneralControlPoint - element.StartPoint,
                    -Math.PI / 2, element.ArrowWidth / 2);
            }
        }

        public void SetWidthControlPoint(BentArrow element, Vector2D value)
        {
            if ((element.StartPoint - element.EndPoint).Length < 1E-9)
            {
                return;
            }

            // Twice the distance is used because the handle marks half the width. Dragging it 15
            // units from the line gives an ArrowWidth of 30.
            element.ArrowWidth = GeometryUtilities.GetDistanceToLine(value, element.StartPoint, element.GeneralControlPoint) * 2;
        }
    }
}
