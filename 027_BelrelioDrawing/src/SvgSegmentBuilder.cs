/*
 * Turns one path segment into the text of an absolute SVG path command: arcs become A, lines L,
 * quadratic curves Q and cubic curves C. BuildSegment creates a builder, lets the segment call
 * back into the override for its type, and returns the string that override stored. Each command
 * lists only points after the current one, since SVG starts a segment where the previous one
 * ended.
 */
using System;

namespace Belrelio.Drawing
{
    public class SvgSegmentBuilder : DrawingSegmentBuilder
    {
        /// <summary>
        /// Set by whichever Build override runs; if none runs, BuildSegment returns null.
        /// </summary>
        private string builtSegment;

        public static string BuildSegment(DrawingSegment segment)
        {
            var builder = new SvgSegmentBuilder();
            segment.Build(builder);
            return builder.builtSegment;
        }

        /// <summary>
        /// Writes "A rx,ry rotation large-arc-flag,sweep-flag x,y". For example, size (10, 5),
        /// angle 0 and a large clockwise arc ending at (20, 30) give "A 10,5 0 1,1 20,30" when the
        /// numbers format as plain integers.
        /// </summary>
        public override void BuildArc(DrawingArcSegment arcSegment)
        {
            var sizeXString = SvgDrawingContext.GetFormatDouble(arcSegment.Size.X);
            var sizeYString = SvgDrawingContext.GetFormatDouble(arcSegment.Size.Y);
            var rotateString = SvgDrawingContext.GetFormatDouble(arcSegment.RotationAngle);
            var someString = TranslateLargeArc(arcSegment.IsLargeArc);
            var someOtherString = TranslateSweepDirection(arcSegment.SweepDirection);
            var anotherString = SvgDrawingContext.GetFormatDouble(arcSegment.EndPoint.X);
            var eString = SvgDrawingContext.GetFormatDouble(arcSegment.EndPoint.Y);
            builtSegment = String.Format("A {0},{1} {2} {3},{4} {5},{6}", sizeXString, sizeYString, rotateString, someString, someOtherString, anotherString, eString);
        }

        public override void BuildLine(DrawingLineSegment lineSegment)
        {
            var lineToXString = SvgDrawingContext.GetFormatDouble(lineSegment.EndPoint.X);
            var lineToYString = SvgDrawingContext.GetFormatDouble(lineSegment.EndPoint.Y);
            // "L x,y" draws a straight line from the current point to the end point.
            builtSegment = String.Format("L {0},{1}", lineToXString, lineToYString);
        }

        public override void BuildQuadraticBezier(DrawingQuadraticBezierSegment quadraticBezierSegment)
        {
            var cp0XString = SvgDrawingContext.GetFormatDouble(quadraticBezierSegment.ControlPoint.X);
            var cp0YString = SvgDrawingContext.GetFormatDouble(quadraticBezierSegment.ControlPoint.Y);
            var cp1XString = SvgDrawingContext.GetFormatDouble(quadraticBezierSegment.EndPoint.X);
            var cp1YString = SvgDrawingContext.GetFormatDouble(quadraticBezierSegment.EndPoint.Y);
            // The first pair is the control point and the second pair is the end point.
            builtSegment = String.Format("Q {0},{1} {2},{3}", cp0XString, cp0YString, cp1XString, cp1YString);
        }

        public override void BuildCubicBezier(DrawingCubicBezierSegment cubicBezierSegment)
        {
            var cp0XString = SvgDrawingContext.GetFormatDouble(cubicBezierSegment.ControlPoint1.X);
            var cp0YString = SvgDrawingContext.GetFormatDouble(cubicBezierSegment.ControlPoint1.Y);
            var cp1XString = SvgDrawingContext.GetFormatDouble(cubicBezierSegment.ControlPoint2.X);
            var cp1YString = SvgDrawingContext.GetFormatDouble(cubicBezierSegment.ControlPoint2.Y);
            var exString = SvgDrawingContext.GetFormatDouble(cubicBezierSegment.EndPoint.X);
            var eyString = SvgDrawingContext.GetFormatDouble(cubicBezierSegment.EndPoint.Y);
            // Both control points come first and then the end point, as SVG's C command expects.
            builtSegment = String.Format("C {0},{1} {2},{3} {4},{5}", cp0XString, cp0YString, cp1XString, cp1YString, exString, eyString);
        }

        /// <summary>
        /// Only Clockwise maps to 1; Counterclockwise and any other value give 0.
        /// </summary>
        private static string TranslateSweepDirection(DrawingSweepDirection drawingSweepDirection)
        {
            if (drawingSweepDirection == DrawingSweepDirection.Clockwise)
            {
                return "1";
            }
            else
            {
                return "0";
            }
        }

        private static string TranslateLargeArc(bool isLargeArc)
        {
            if (isLargeArc)
            {
                return "1";
            }
            else
            {
                return "0";
            }
        }
    }
}
