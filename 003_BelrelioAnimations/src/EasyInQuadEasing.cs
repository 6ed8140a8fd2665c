/*
 * Quadratic ease in that squares the portion, so motion starts slowly and speeds up. For example,
 * 0.5 maps to 0.25, while 0 and 1 stay fixed.
 */
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.EasyInQuadEasing")]
    public sealed class EasyInQuadEasing : Easing
    {
        public override double Calculate(double portion)
        {
            return portion * portion;
        }

        public override Sealable Clone()
        {
            return new EasyInQuadEasing();
        }

        public override string Name => "Ease In";

        public override T Accept<T, A>(IEasingVisitor<T, A> visitor, A arg)
        {
            return visitor.Visit(this, arg);
        }
    }
}
