/*
 * Adds two draggable points to a lightning connection, one for the bend position along the axis
 * and one for the control offset, plus a text-position adorner.
 */
using System.Collections.Generic;

using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [AdornersProvider(typeof(LightningBase))]
    public class LightningBaseAdornersProvider : AdornersProvider<LightningBase>
    {
        /// <summary>
        /// Projects the point onto the start-to-end line and returns its distance from start as a
        /// fraction of the axis length, clamped to [0.1, 0.9]. E.g. from (0,0) to (10,0), point
        /// (7,3) projects to (7,0) and gives 0.7. Length is unsigned, so (-5,0) also gives 0.5.
        /// </summary>
        private double CalculatePostion(LightningBase element, Vector2D point)
        {
            var p0 = element.StartPoint;
            var p1 = element.EndPoint;

            return ((point.GetProjection(p0, p1) - p0).Length / (p1 - p0).Length).Clamp(0.1, 0.9);
        }

        public override void GetAdorners(LightningBase element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            this.AddAdornerPoint(adorners, element, e => e.StartPoint + e.MiddlePointPosition * (e.EndPoint - e.StartPoint),
                (e, v) => e.MiddlePointPosition = CalculatePostion(e, v), "");

            this.AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, "");

            adorners.Add(new ConnectionTextPositionAdorner(Container, element));
        }

        /// <summary>
        /// Same arithmetic as LightningConnection.GetPoints, so the handle sits on the third
        /// polyline point, pLoop + control.
        /// </summary>
        private Vector2D GetControlPoint(LightningBase element)
        {
            var axis = element.EndPoint - element.StartPoint;

            var pLoop = element.StartPoint + element.MiddlePointPosition * axis;
            var control = (-element.ControlPoint * axis.Length).Rotate(axis.Angle);
            return pLoop + control;
        }

        /// <summary>
        /// Inverse of GetControlPoint: un-rotates the offset and divides by the axis length. E.g.
        /// axis (10,0) with the bend at (5,0), dragged to (4,-1), gives e = (-1,-1) and
        /// ControlPoint (0.1, 0.1).
        /// </summary>
        private void SetControlPoint(LightningBase element, Vector2D p)
        {
            var axis = element.EndPoint - element.StartPoint;
            var p0 = element.StartPoint + element.MiddlePointPosition * axis;
            var e = p - p0;

            element.ControlPoint = -e.Rotate(-axis.Angle) / axis.Length;
        }
    }
}
