using System.IO;

namespace Belrelio.Drawing.Pdf
{
    /// <summary>
    /// Translates path operations into PDF path operators: m, l, c, v and h.
    /// </summary>
    public class PdfPathBuilder : IPathBuilderVisitor
    {
        private StreamWriter context;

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
            // Operator v takes the current point as the first control point, so this emits one
            // control point and the end point.
            context.WriteLine(PdfFile.FormatVector(qCurve.ControlPoint) + " " + PdfFile.FormatVector(qCurve.EndPoint) + " v");
        }

        public void Visit(PathCurveToPoint curve)
        {
            context.WriteLine($"{PdfFile.FormatVector(curve.ControlPoint1)} {PdfFile.FormatVector(curve.ControlPoint2)} {PdfFile.FormatVector(curve.EndPoint)} c");
        }

        public void Visit(PathLine line)
        {
            context.WriteLine($"{PdfFile.FormatVector(line.Point)} l");
        }

        public void Visit(PathMove move)
        {
            context.WriteLine($"{PdfFile.FormatVector(move.Point)} m");
        }
    }
}
