/*
 * Three property attributes plug validation into the automated property system by overriding
 * Validate, and each throws ArgumentException to reject a new value. InRange checks a double
 * against two bounds, IsNotNegative rejects doubles below zero, and IsNotNegativeVector rejects a
 * Vector2D that has a negative component.
 */
using System;

namespace Belrelio
{
    [AttributeUsage(AttributeTargets.Property)]
    public class InRangeAttribute : AutomatedPropertyExtensionAttribute
    {
        public InRangeAttribute(double minimum, double maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public double Minimum { get; private set; }

        public double Maximum { get; private set; }

        protected internal override void Validate(AutomatedPropertyKey property, object newValue)
        {
            // Both bounds are inclusive: with Minimum 0 and Maximum 1, the values 0 and 1 pass and
            // 1.5 throws. The unboxing cast needs a boxed double, so a boxed int or a null throws
            // before the comparison is reached.
            double value = (double)newValue;
            if (value < Minimum || value > Maximum)
            {
                throw new ArgumentException("Value is out of range");
            }
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class IsNotNegativeAttribute : AutomatedPropertyExtensionAttribute
    {
        protected internal override void Validate(AutomatedPropertyKey property, object newValue)
        {
            if ((double)newValue < 0)
            {
                throw new ArgumentException("Value must be not negative");
            }
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class IsNotNegativeVectorAttribute : AutomatedPropertyExtensionAttribute
    {
        protected internal override void Validate(AutomatedPropertyKey property, object newValue)
        {
            Vector2D vector = (Vector2D) newValue;
            // Each component is checked on its own, so (3, -1) is rejected even though X is
            // positive.
            if (vector.X < 0 || vector.Y < 0)
            {
                throw new ArgumentException("Value must be not negative");
            }
        }
    }
}
