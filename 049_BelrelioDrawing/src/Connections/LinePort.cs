/*
 * Models a port along a line segment whose ends are read through delegates on each access.
 * Positions are LinePortParameter fractions from the start (0) to the end (1), and GetPoint
 * interpolates between the ends. GetDirection passes that point to an angle function, which the
 * caller either supplies or gets built as a perpendicular to the segment.
 */
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing.Connections
{
    public class LinePort : OutlinePort
    {
        private readonly Func<Vector2D> getStartPoint;
        private readonly Func<Vector2D> getEndPoint;
        private readonly Func<Vector2D, double> getAngle;

        public LinePort(IConnectable owner, string id, Func<Vector2D> getStartPoint, Func<Vector2D> getEndPoint, Func<Vector2D, double> getAngle)
            : base(owner, id)
        {
            this.getStartPoint = getStartPoint;
            this.getEndPoint = getEndPoint;
            this.getAngle = getAngle;
        }

        public LinePort(IConnectable owner, string id, Func<Vector2D> getStartPoint, Func<Vector2D> getEndPoint, bool isRightTriple)
            : base(owner, id)
        {
            this.getStartPoint = getStartPoint;
            this.getEndPoint = getEndPoint;
            // The direction in degrees is the segment angle turned by +90 or -90. A segment from
            // (0,0) to (10,0) gives 90 when isRightTriple is true and -90 otherwise.
            if (isRightTriple)
                this.getAngle = p => (EndPoint - StartPoint).Angle.ConvertToDegrees() + 90;
            else 
                this.getAngle = p => (EndPoint - StartPoint).Angle.ConvertToDegrees() - 90;
        }

        /// <summary>
        /// Defaults to the +90 perpendicular.
        /// </summary>
        public LinePort(IConnectable owner, string id, Func<Vector2D> getStartPoint, Func<Vector2D> getEndPoint) 
            : this(owner, id, getStartPoint, getEndPoint, true)
        {
        }

        public Vector2D StartPoint
        {
            get { return getStartPoint(); }
        }

        public Vector2D EndPoint
        {
            get { return getEndPoint(); }
        }

        public override bool HitTest(Vector2D point, double tolerance, IHitTestContext hitTestContext)
        {
            var proj = point.GetProjection(StartPoint, EndPoint);
            var l = (EndPoint - StartPoint).Length;
            // Scaling by the length puts the position along the line in the same units as
            // tolerance, so a hit may overhang either end by up to tolerance. On a 10-long segment
            // with tolerance 1, a point 0.5 past the end still hits.
            var param = StartPoint.GetParamOfPointOnLine(EndPoint, proj) * l;
            return (proj - point).Length <= tolerance &&
                   Math.Abs(param - param.Clamp(0, l)) <= tolerance;
        }

        public override ConnectionParameter GetParameter(Vector2D point)
        {
            var pointOnly = point.GetProjection(StartPoint, EndPoint);
            var p1 = StartPoint;
            var p2 = EndPoint;
            var portion = 0.0;
            // Coincident ends give portion 0. Otherwise, start (0,0), end (10,0) and point (3,5)
            // project to (3,0) and give 0.3.
            if (p1 != p2)
                portion = (pointOnly - p1).Length / (p2 - p1).Length;
            return new LinePortParameter { Portion = portion }.Seal();
        }

        public override IEnumerable<ConnectionParameter> GetFullParameterList(int desiredListSize)
        {
            int listSize = Math.Max(desiredListSize, 1);
            for (int i = 0; i < listSize; i++)
                yield return new LinePortParameter(listSize > 1 ? i * 1.0 / (listSize - 1) : 0);
        }

        public override Vector2D GetPoint(ConnectionParameter parameter)
        {
            var linePortParameter = parameter as LinePortParameter;
            if (linePortParameter == null)
                throw new ArgumentException("parameter");

            var p1 = StartPoint;
            var p2 = EndPoint;

            return p1 + (p2 - p1) * linePortParameter.Portion;
        }

        public override double GetDirection(ConnectionParameter parameter)
        {
            return getAngle(GetPoint(parameter));
        }

        public override void Visit(IPortVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
