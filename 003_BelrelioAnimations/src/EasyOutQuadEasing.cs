/*
 * Quadratic ease out that computes portion * (2 - portion), so motion starts fast and slows down.
 * For example, 0.5 maps to 0.75, while 0 and 1 stay fixed.
 */
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.EasyOutQuadEasing")]
    public sealed class EasyOutQuadEasing : Easing
    {
        public override double Calculate(double portion)
        {
            return portion * (2 - portion);
        }

        public override Sealable Clone()
        {
            return new EasyOutQuadEasing();
        }

        public override string Name => "Ease Out";

        public override T Accept<T, A>(IEasingVisitor<T, A> visitor, A arg)
        {
            return visitor.Visit(this, arg);
        }
    }
}
