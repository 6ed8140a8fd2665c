/*
 * Represents a straight segment as a connection port whose end points are read through delegates
 * on each access. A parameter is the portion of the way from the start to the end, from 0 to 1.
 * GetPoint interpolates a parameter and GetParameter projects a point back onto the segment. The
 * direction at a point comes from an angle delegate or, by default, from a perpendicular to the
 * segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Drawing.Connections
{
    public class LinePort : OutlinePort
    {
        private readonly Func<Vector2D> getStartPoint;
        private readonly Func<Vector2D> getEndPoint;
        private readonly Func<Vector2D, double> getAngle;

        public LinePort(IConnectable owner, string id, Func<Vector2D> getStartPoint, Func<Vector2D> getEndPoint,
                        Func<Vector2D, double> getAngle) : base(owner, id)
        {
            this.getStartPoint = getStartPoint;
            this.getEndPoint = getEndPoint;
            this.getAngle = getAngle;
        }

        public LinePort(IConnectable owner, string id, Func<Vector2D> getStartPoint, Func<Vector2D> getEndPoint,
                        bool isRightTriple) : base(owner, id)
        {
            this.getStartPoint = getStartPoint;
            this.getEndPoint = getEndPoint;
            // The direction is the segment's angle in degrees plus 90 when isRightTriple is set
            // and minus 90 otherwise; a segment from (0,0) to (10,0) gives 90 or -90.
            if (isRightTriple)
                getAngle = p => GeometryUtilities.ConvertToDegrees((EndPoint - StartPoint).Angle) + 90;
            else
                getAngle = p => GeometryUtilities.ConvertToDegrees((EndPoint - StartPoint).Angle) - 90;
        }

        /// <summary>
        /// Defaults isRightTriple to true, which gives the plus-90 side.
        /// </summary>
        public LinePort(IConnectable owner, string id, Func<Vector2D> getStartPoint, Func<Vector2D> getEndPoint)
            : this(owner, id, getStartPoint, getEndPoint, true)
        {
        }

        public Vector2D StartPoint => getStartPoint();

        public Vector2D EndPoint => getEndPoint();

        public override bool HitTest(Vector2D point, double delta)
        {
            var projectionPoint = point.GetProjection(StartPoint, EndPoint);
            var lineLength = (EndPoint - StartPoint).Length;
            // portion is the distance along the line from the start. A hit needs the point within
            // delta of the line and portion at most delta beyond either end; length 10 with
            // portion 12 passes only when delta is at least 2.
            var portion = GeometryUtilities.GetParamOfPointOnLine(StartPoint, EndPoint, projectionPoint) * lineLength;
            return (projectionPoint - point).Length <= delta && Math.Abs(portion - MathUtilities.Clamp(portion, 0, lineLength)) <= delta;
        }

        public override ConnectionParameter GetParameter(Vector2D point)
        {
            var projectionPoint = point.GetProjection(StartPoint, EndPoint);
            var startPoint = StartPoint;
            var endPoint = EndPoint;
            var portion = 0.0;
            // A zero-length segment gives portion 0 instead of dividing by zero.
            if (startPoint != endPoint)
            {
                portion = (projectionPoint - startPoint).Length / (endPoint - startPoint).Length;
            }
            var parameter = new LinePortParameter
                            {
                                Portion = portion
                            };
            parameter.Seal();
            return parameter;
        }

        public override IEnumerable<ConnectionParameter> GetFullParameterList(int desiredListSize)
        {
            var listSize = Math.Max(desiredListSize, 1);
            for (var i = 0; i < listSize; i++)
            {
                // Spaces parameters evenly and includes both ends: 5 gives 0, 0.25, 0.5, 0.75 and
                // 1, while 1 or less gives the single value 0.
                yield return new LinePortParameter(i * 1.0 / Math.Max(listSize - 1, 1));
            }
        }

        public override Vector2D GetPoint(ConnectionParameter parameter)
        {
            var lp = parameter as LinePortParameter;
            if (lp == null)
            {
                throw new ArgumentException("parameter");
            }
            var startPoint = StartPoint;
            var endPoint = EndPoint;
            return startPoint + (endPoint - startPoint) * lp.Portion;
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
