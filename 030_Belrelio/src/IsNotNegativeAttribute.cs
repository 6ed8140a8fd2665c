using System;

namespace Belrelio
{
    /// <summary>
    /// Represents attribute which checks whether number is not-negative.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IsNotNegativeAttribute : AutomatedPropertyExtensionAttribute
    {
        /// <summary>
        /// Throwing rejects the new value before it is applied.
        /// </summary>
        protected internal override void Validate(AutomatedPropertyKey property, object newValue)
        {
            // Unboxing to double means the value must be a boxed double; an int or float throws
            // InvalidCastException, and a null value throws before the check.
            if ((double)newValue < 0)
                throw new ArgumentException("Value must be not negative");
        }
    }
}
