/*
 * Turns one drawing segment into a single SVG path command string. BuildSegment makes a new
 * builder and lets the segment call back the matching Build method, which stores the text.
 * BuildSegment then returns that text. Each command is A, L, Q or C in upper case, which SVG reads
 * as absolute coordinates. Each command carries only control data and an end point; the start
 * point is wherever the previous command in the path ended. All numbers go through
 * SvgDrawingContext.GetFormatDouble.
 */
namespace Belrelio.Drawing.Svg
{
    public class SvgSegmentBuilder : DrawingSegmentBuilder
    {
        /// <summary>
        /// This stays null until a Build method runs. If the segment never calls one, BuildSegment
        /// returns null.
        /// </summary>
        private string builtSegment;

        public static string BuildSegment(DrawingSegment segment)
        {
            var builder = new SvgSegmentBuilder();
            segment.Build(builder);
            return builder.builtSegment;
        }

        #region implementation for abstract class

        /// <summary>
        /// The order follows SVG arc syntax: radii, x-axis rotation, large-arc flag, sweep flag,
        /// then the end point. For example, size (10, 5), angle 0, a large clockwise arc and end
        /// point (20, 0) give A 10,5 0 1,1 20,0 when the numbers format as plain integers.
        /// </summary>
        public override void BuildArc(DrawingArcSegment arcSegment)
        {
            var sizeWidth = SvgDrawingContext.GetFormatDouble(arcSegment.Size.X);
            var sizeHeight = SvgDrawingContext.GetFormatDouble(arcSegment.Size.Y);
            var rotationAngle = SvgDrawingContext.GetFormatDouble(arcSegment.RotationAngle);
            var isLargeArc = TranslateLargeArc(arcSegment.IsLargeArc);
            var sweepDirection = TranslateSweepDirection(arcSegment.SweepDirection);
            var px = SvgDrawingContext.GetFormatDouble(arcSegment.EndPoint.X);
            var py = SvgDrawingContext.GetFormatDouble(arcSegment.EndPoint.Y);
            this.builtSegment = string.Format("A {0},{1} {2} {3},{4} {5},{6}", new object[]{
                sizeWidth, sizeHeight, rotationAngle, isLargeArc, sweepDirection, px, py
            });
        }

        /// <summary>
        /// A line segment needs only its end point, because it starts where the previous command
        /// ended.
        /// </summary>
        public override void BuildLine(DrawingLineSegment lineSegment)
        {
            var px = SvgDrawingContext.GetFormatDouble(lineSegment.EndPoint.X);
            var py = SvgDrawingContext.GetFormatDouble(lineSegment.EndPoint.Y);
            this.builtSegment = string.Format("L {0},{1}", px, py);
        }

        /// <summary>
        /// Q takes its single control point before the end point.
        /// </summary>
        public override void BuildQuadraticBezier(DrawingQuadraticBezierSegment quadraticBezierSegment)
        {
            var c1x = SvgDrawingContext.GetFormatDouble(quadraticBezierSegment.ControlPoint.X);
            var c1y = SvgDrawingContext.GetFormatDouble(quadraticBezierSegment.ControlPoint.Y);
            var px = SvgDrawingContext.GetFormatDouble(quadraticBezierSegment.EndPoint.X);
            var py = SvgDrawingContext.GetFormatDouble(quadraticBezierSegment.EndPoint.Y);
            this.builtSegment = string.Format("Q {0},{1} {2},{3}", new object[]{
                c1x, c1y, px, py
            });
        }

        /// <summary>
        /// C takes both control points in order, then the end point. Swapping the two control
        /// points would change the curve's shape.
        /// </summary>
        public override void BuildCubicBezier(DrawingCubicBezierSegment cubicBezierSegment)
        {
            var c1x = SvgDrawingContext.GetFormatDouble(cubicBezierSegment.ControlPoint1.X);
            var c1y = SvgDrawingContext.GetFormatDouble(cubicBezierSegment.ControlPoint1.Y);
            var c2x = SvgDrawingContext.GetFormatDouble(cubicBezierSegment.ControlPoint2.X);
            var c2y = SvgDrawingContext.GetFormatDouble(cubicBezierSegment.ControlPoint2.Y);
            var px = SvgDrawingContext.GetFormatDouble(cubicBezierSegment.EndPoint.X);
            var py = SvgDrawingContext.GetFormatDouble(cubicBezierSegment.EndPoint.Y);
            this.builtSegment = string.Format("C {0},{1} {2},{3} {4},{5}", new object[]{
                c1x, c1y, c2x, c2y, px, py
            });
        }

        #endregion

        #region utility methods

        /// <summary>
        /// Only Clockwise maps to sweep flag 1, and every other value gives 0. In SVG's y-down
        /// coordinates, flag 1 draws the arc in the positive-angle, clockwise direction.
        /// </summary>
        private static string TranslateSweepDirection(DrawingSweepDirection drawingSweepDirection)
        {
            const string sweepFlagClockwiseString = "1";
            const string sweepFlagCounterclockwiseString = "0";

            if (drawingSweepDirection == DrawingSweepDirection.Clockwise)
                return sweepFlagClockwiseString;
            return sweepFlagCounterclockwiseString;
        }

        /// <summary>
        /// True maps to large-arc flag 1, which selects the arc spanning more than 180 degrees, and
        /// false maps to 0.
        /// </summary>
        private static string TranslateLargeArc(bool isLargeArc)
        {
            const string largeArcFlagLargerString = "1";
            const string largeArcFlagSmallerString = "0";

            if (isLargeArc)
                return largeArcFlagLargerString;
            return largeArcFlagSmallerString;
        }

        #endregion
    }
}
