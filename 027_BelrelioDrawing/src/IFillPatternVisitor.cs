/*
 * Visitor with one Visit overload per fill kind, implemented by SvgFillPatternWriter.
 */
namespace Belrelio.Drawing
{
    public interface IFillPatternVisitor
    {
        void Visit(LinearFill fill);
        void Visit(MultiStepLinearFill fill);
        void Visit(RadialFill fill);
        void Visit(SolidFill fill);
    }
}
