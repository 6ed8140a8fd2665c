using System;

namespace Belrelio
{
    /// <summary>
    /// Represents attribute which checks whether vector components are not-negative.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IsNotNegativeVectorAttribute : AutomatedPropertyExtensionAttribute
    {
        protected internal override void Validate(AutomatedPropertyKey property, object newValue)
        {
            // The unbox requires a Vector2D; any other type, or null, throws InvalidCastException
            // instead of ArgumentException.
            Vector2D v = (Vector2D)newValue;
            // Each component is checked on its own, so (0, -1) is rejected while (0, 0) passes.
            if (v.X < 0 || v.Y < 0)
                throw new ArgumentException("Value must be not negative");
        }
    }
}
