namespace Belrelio.Drawing.Pdf
{
    /// <summary>
    /// Receives the operations of a Path, one method for each kind.
    /// </summary>
    public interface IPathBuilderVisitor
    {
        void Visit(PathMove move);

        void Visit(PathLine line);

        void Visit(PathQuadCurveToPoint qCurve);

        void Visit(PathCurveToPoint curve);
    }
}
