namespace Belrelio.Drawing.Pdf
{
    /// <summary>
    /// One step of a Path. Visit hands the step to the visitor method for its own type.
    /// </summary>
    public interface IPathOperation
    {
        void Visit(IPathBuilderVisitor visitor);
    }
}
