/*
 * Visitor with one Visit overload per fill kind: linear, multi-step linear, radial, solid, hatch
 * and bitmap.
 */
namespace Belrelio.Drawing;

public interface IFillPatternVisitor
{
    void Visit(LinearFill fill);
    void Visit(MultiStepLinearFill fill);
    void Visit(RadialFill fill);
    void Visit(SolidFill fill);
    void Visit(HatchFill hatchFill);
    void Visit(BitmapFill fill);
}
