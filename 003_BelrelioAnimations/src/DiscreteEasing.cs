/*
 * Step easing: gives 0 for any portion below 1 and 1 from there on, so a key frame keeps the
 * previous value until its own time is reached.
 */
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.DiscreteEasing")]
    public sealed class DiscreteEasing : Easing
    {
        public override double Calculate(double portion)
        {
            return portion < 1.0 ? 0 : 1;
        }

        public override Sealable Clone()
        {
            return new DiscreteEasing();
        }

        public override string Name => "Discrete";

        public override T Accept<T, A>(IEasingVisitor<T, A> visitor, A arg)
        {
            return visitor.Visit(this, arg);
        }
    }
}
