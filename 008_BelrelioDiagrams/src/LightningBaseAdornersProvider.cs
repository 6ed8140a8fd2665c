/*
 * Gives a lightning connector two draggable points, added to the inherited handles and a
 * text-position handle. One point slides the middle point along the start-to-end line, stored as a
 * fraction of that line. The other sets the control point, stored relative to the middle point in
 * a frame that turns with the line and scales with its length.
 */
using System.Collections.Generic;

using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    [AdornersProvider(typeof(LightningBase))]
    public class LightningBaseAdornersProvider : AdornersProvider<LightningBase>
    {
        private double CalculatePostion(LightningBase element, Vector2D point)
        {
            Vector2D p0 = element.StartPoint, p1 = element.EndPoint;
            // The pointer is projected onto the start-end line, and its distance from the start is
            // divided by the line length and clamped to 0.1–0.9; for example, start (0,0), end
            // (10,0) and pointer (12,3) give 1.2, which is clamped to 0.9.
            return ((MathUtilities.Clamp((point.GetProjection(p0, p1) - p0).Length / (p1 - p0).Length, 0.1, 0.9)));
        }
        public override void GetAdorners(LightningBase element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            AddAdornerPoint(adorners, element,
                e => e.StartPoint + e.MiddlePointPosition * (e.EndPoint - e.StartPoint),
                (e, v) => { e.MiddlePointPosition = CalculatePostion(e, v); }
            );

            AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint);

            adorners.Add(new ConnectionTextPositionAdorner(Container, element));
        }

        private Vector2D GetControlPoint(LightningBase element)
        {
            Vector2D connectionVec = (element.EndPoint - element.StartPoint);
            Vector2D middlePoint = element.StartPoint + element.MiddlePointPosition * connectionVec;
            Vector2D translateVec = (-element.ControlPoint * connectionVec.Length).Rotate(connectionVec.Angle);
            return middlePoint + translateVec;
        }

        private void SetControlPoint(LightningBase element, Vector2D p)
        {
            Vector2D connectionVec = (element.EndPoint - element.StartPoint);
            Vector2D middlePoint = element.StartPoint + element.MiddlePointPosition * connectionVec;
            Vector2D translateVec = p - middlePoint;
            // This reverses GetControlPoint: the offset is turned back by the line angle, divided
            // by the line length and negated.
            element.ControlPoint = (-translateVec.Rotate(-connectionVec.Angle) / connectionVec.Length);
        }
    }
}
