/*
 * Identity easing that returns the portion unchanged, giving constant-speed interpolation. Key
 * frames fall back to it when their easing is null.
 */
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.LinearEasing")]
    public sealed class LinearEasing : Easing
    {
        public override double Calculate(double portion)
        {
            return portion;
        }

        public override Sealable Clone()
        {
            return new LinearEasing();
        }

        public override string Name => "Linear";

        public override T Accept<T, A>(IEasingVisitor<T, A> visitor, A arg)
        {
            return visitor.Visit(this, arg);
        }
    }
}
