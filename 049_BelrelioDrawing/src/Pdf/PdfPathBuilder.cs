using System.IO;

namespace Belrelio.Drawing.Pdf
{
    /// <summary>
    /// Translates path operations into PDF path operators: m, l, c and h.
    /// </summary>
    public class PdfPathBuilder : IPathBuilderVisitor
    {
        private StreamWriter context;
        private Vector2D currentPoint;

        public static void Build(Path path, StreamWriter context)
        {
            var visitor = new PdfPathBuilder() { context = context };
            foreach (var operation in path.Operations)
            {
                operation.Visit(visitor);
            }
            if (path.IsClosed)
            {
                // h closes the subpath back to its start; it adds no fill or stroke.
                visitor.context.WriteLine("h");
            }
        }

        public void Visit(PathQuadCurveToPoint qCurve)
        {
            // PDF has no quadratic operator, so the curve is raised to the equal cubic, which
            // needs the current point.
            var cubic = DrawingPathUtilities.ConvertQuadraticToCubic(currentPoint, new DrawingQuadraticBezierSegment(qCurve.ControlPoint, qCurve.EndPoint));
            Visit(new PathCurveToPoint(cubic.ControlPoint1, cubic.ControlPoint2, cubic.EndPoint));
        }

        public void Visit(PathCurveToPoint curve)
        {
            context.WriteLine($"{PdfFile.FormatVector(curve.ControlPoint1)} {PdfFile.FormatVector(curve.ControlPoint2)} {PdfFile.FormatVector(curve.EndPoint)} c");
            currentPoint = curve.EndPoint;
        }

        public void Visit(PathLine line)
        {
            context.WriteLine($"{PdfFile.FormatVector(line.Point)} l");
            currentPoint = line.Point;
        }

        public void Visit(PathMove move)
        {
            context.WriteLine($"{PdfFile.FormatVector(move.Point)} m");
            currentPoint = move.Point;
        }
    }
}
