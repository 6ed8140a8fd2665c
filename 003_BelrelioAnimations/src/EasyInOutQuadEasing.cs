/*
 * Quadratic ease in-out: speeds up over the first half of the portion and slows down over the
 * second.
 */
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.EasyInOutQuadEasing")]
    public sealed class EasyInOutQuadEasing : Easing
    {
        public override double Calculate(double portion)
        {
            if (portion < 0.5)
            {
                return 2 * (portion * portion);
            }
            else
            {
                // This branch meets the first half at 0.5, since -1 + 3 * 0.5 = 0.5, and reaches 1
                // at portion 1, since -1 + 2 * 1 = 1.
                return -1 + (4 - 2 * portion) * portion;
            }
        }

        public override Sealable Clone()
        {
            return new EasyInOutQuadEasing();
        }

        public override string Name => "Ease In-Out";

        public override T Accept<T, A>(IEasingVisitor<T, A> visitor, A arg)
        {
            return visitor.Visit(this, arg);
        }
    }
}
