/*
 * Turns single path segments into canvas path calls. Each call continues from the current point
 * left by the previous MoveTo or segment, so only control points and end points are passed.
 * BuildSegment creates a builder for one segment and lets the segment call back into the matching
 * Build method. Lines, quadratic curves and cubic curves each map to one canvas call.
 */
using Belrelio.Drawing.UI;
namespace Belrelio.Drawing.Blazor
{
    /// <summary>Build a path segment in a path geometry</summary>
    public class HtmlCanvasSegmentBuilder:DrawingSegmentBuilder
    {
        private HtmlCanvas canvas;

        public HtmlCanvasSegmentBuilder(HtmlCanvas canvas)
        {
            this.canvas = canvas;
        }

        public static void BuildSegment(DrawingSegment segment, HtmlCanvas canvas)
        {
            // The builder only holds the canvas reference, so creating one for each segment keeps
            // no state between segments.
            var builder = new HtmlCanvasSegmentBuilder(canvas);
            segment.Build(builder);

        }
        public override void BuildArc(DrawingArcSegment arcSegment)
        {
        }

        public override void BuildLine(DrawingLineSegment lineSegment)
        {
            canvas.LineTo((float)lineSegment.EndPoint.X, (float)lineSegment.EndPoint.Y);
        }

        public override void BuildQuadraticBezier(DrawingQuadraticBezierSegment quadraticBezierSegment)
        {
            // Arguments follow the canvas quadraticCurveTo(cpx, cpy, x, y) order: control point
            // first, then end point.
            canvas.QuadraticCurveTo((float)quadraticBezierSegment.ControlPoint.X, (float)quadraticBezierSegment.ControlPoint.Y, (float)quadraticBezierSegment.EndPoint.X, (float)quadraticBezierSegment.EndPoint.Y) ;




        }

        public override void BuildCubicBezier(DrawingCubicBezierSegment cubicBezierSegment)
        {
            // Arguments follow the canvas bezierCurveTo order: first control point, second control
            // point, then end point.
            canvas.BezierCurveTo((float)cubicBezierSegment.ControlPoint1.X, (float)cubicBezierSegment.ControlPoint1.Y, (float)cubicBezierSegment.ControlPoint2.X, (float)cubicBezierSegment.ControlPoint2.Y,
                 (float)cubicBezierSegment.EndPoint.X, (float)cubicBezierSegment.EndPoint.Y);


        }

        /// <summary>
        /// Counterclockwise maps to "1" and any other direction to "0".
        /// </summary>
        private static string TranslateSweepDirection(DrawingSweepDirection drawingSweepDirection)
        {
            return drawingSweepDirection == DrawingSweepDirection.Counterclockwise ? "1":"0";
        }
        private static string TranslateLargeArc(bool isLargeArc)
        {
            // A large arc maps to "1", a small one to "0".
            return isLargeArc ? "1" : "0";
        }
    }
}
