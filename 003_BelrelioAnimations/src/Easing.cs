/*
 * Base for easing curves, which map a time fraction to an interpolation fraction. It holds shared
 * sealed instances of each built-in curve and a read-only list of them that is built on first use.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Belrelio.Animations
{
    public abstract class Easing : Sealable
    {
        public static readonly Easing Discrete = new DiscreteEasing().Seal();
        public static readonly Easing Linear = new LinearEasing().Seal();
        public static readonly Easing EasyInQuad = new EasyInQuadEasing().Seal();
        public static readonly Easing EasyOutQuad = new EasyOutQuadEasing().Seal();
        public static readonly Easing EasyInOutQuad = new EasyInOutQuadEasing().Seal();

        private static ReadOnlyCollection<Easing> easings;

        public abstract string Name { get; }

        public override bool Equals(object obj)
        {
            // Any two easings of the same concrete type compare equal, since equality here depends
            // on type alone.
            return obj != null &&
                   obj.GetType() == GetType();
        }

        public override int GetHashCode()
        {
            // A constant hash keeps equal easings hashing alike, because equality depends only on
            // type.
            return 0;
        }

        public static ReadOnlyCollection<Easing> Easings
        {
            get
            {
                // The list is built on first access and then reused, in the order Discrete,
                // Linear, ease in, ease out, ease in-out.
                if (easings == null)
                {
                    List<Easing> list = new List<Easing>();
                    list.Add(Discrete);
                    list.Add(Linear);
                    list.Add(EasyInQuad);
                    list.Add(EasyOutQuad);
                    list.Add(EasyInOutQuad);
                    easings = new ReadOnlyCollection<Easing>(list);
                }

                return easings;
            }
        }

        public abstract double Calculate(double portion);
        public abstract T Accept<T, A>(IEasingVisitor<T, A> visitor, A arg);
    }
}
