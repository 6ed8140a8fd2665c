/*
 * Turns one path segment into the text of one absolute SVG path command. BuildSegment creates a
 * new builder for each segment, and the segment calls back the Build method for its kind, which
 * stores the command in builtSegment; a segment that calls none of them yields null. Arcs become
 * A, lines L, quadratic curves Q and cubic curves C, with numbers formatted by
 * XmlWriterHelper.DoubleToString.
 */
namespace Belrelio.Drawing.Svg
{
    public class SvgSegmentBuilder : DrawingSegmentBuilder
    {
        private string builtSegment;
        public static string BuildSegment(DrawingSegment segment)
        {
            var svgSegmentBuilder = new SvgSegmentBuilder();
            segment.Build(svgSegmentBuilder);
            return svgSegmentBuilder.builtSegment;
        }
        /// <summary>
        /// Follows the SVG arc order of radii, rotation, large-arc flag, sweep flag and end point.
        /// Example: radii (5, 5), angle 0, a small clockwise arc ending at (10, 0) gives "A5,5 0 0
        /// 1 10,0".
        /// </summary>
        public override void BuildArc(DrawingArcSegment arcSegment)
        {
            var radX = XmlWriterHelper.DoubleToString(arcSegment.Size.X);
            var radY = XmlWriterHelper.DoubleToString(arcSegment.Size.Y);
            var angl = XmlWriterHelper.DoubleToString(arcSegment.RotationAngle);
            var isL = TranslateLargeArc(arcSegment.IsLargeArc);
            var sweepDir = TranslateSweepDirection(arcSegment.SweepDirection);
            var endPointX = XmlWriterHelper.DoubleToString(arcSegment.EndPoint.X);
            var endPointY = XmlWriterHelper.DoubleToString(arcSegment.EndPoint.Y);
            builtSegment = $"A{radX},{radY} {angl} {isL} {sweepDir} {endPointX},{endPointY}";
        }

        public override void BuildLine(DrawingLineSegment lineSegment)
        {
            builtSegment = $"L{XmlWriterHelper.DoubleToString(lineSegment.EndPoint.X)},{XmlWriterHelper.DoubleToString(lineSegment.EndPoint.Y)}";
        }

        public override void BuildQuadraticBezier(DrawingQuadraticBezierSegment quadraticBezierSegment)
        {
            var contX = XmlWriterHelper.DoubleToString(quadraticBezierSegment.ControlPoint.X);
            var contY = XmlWriterHelper.DoubleToString(quadraticBezierSegment.ControlPoint.Y);
            var endX = XmlWriterHelper.DoubleToString(quadraticBezierSegment.EndPoint.X);
            var endY = XmlWriterHelper.DoubleToString(quadraticBezierSegment.EndPoint.Y);
            builtSegment = $"Q{contX},{contY} {endX},{endY}";
        }

        public override void BuildCubicBezier(DrawingCubicBezierSegment cubicBezierSegment)
        {
            var cont1x = XmlWriterHelper.DoubleToString(cubicBezierSegment.ControlPoint1.X);
            var cont1y = XmlWriterHelper.DoubleToString(cubicBezierSegment.ControlPoint1.Y);
            var cont2x = XmlWriterHelper.DoubleToString(cubicBezierSegment.ControlPoint2.X);
            var cont2y = XmlWriterHelper.DoubleToString(cubicBezierSegment.ControlPoint2.Y);
            var endx = XmlWriterHelper.DoubleToString(cubicBezierSegment.EndPoint.X);
            var endy = XmlWriterHelper.DoubleToString(cubicBezierSegment.EndPoint.Y);
            builtSegment = $"C{cont1x},{cont1y} {cont2x},{cont2y} {endx},{endy}";
        }

        /// <summary>
        /// Clockwise maps to sweep flag 1, and any other direction maps to 0.
        /// </summary>
        private static string TranslateSweepDirection(DrawingSweepDirection drawingSweepDirection)
        {
            return drawingSweepDirection switch
            {
                DrawingSweepDirection.Clockwise => "1",
                _ => "0",
            };
        }

        /// <summary>
        /// SVG flags must be written as the digits 1 and 0, not as true and false.
        /// </summary>
        private static string TranslateLargeArc(bool isLargeArc)
        {
            return isLargeArc switch
            {
                true => "1",
                false => "0",
            };
        }
    }
}
