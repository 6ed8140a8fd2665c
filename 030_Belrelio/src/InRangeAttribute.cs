/*
 * Checks a property's new value against inclusive double bounds and throws ArgumentException when
 * it falls outside.
 */
using Belrelio;
using System;

namespace Belrelio
{
  /// <summary>
  /// Represents range validation attribute for automated property 
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]

  public class InRangeAttribute : AutomatedPropertyExtensionAttribute
  {
    public InRangeAttribute(double minimum, double maximum)

    {
      Minimum = minimum; Maximum = maximum;
    }

    public double Minimum { get; private set; }

    public double Maximum { get; private set; }

    protected internal override void Validate(AutomatedPropertyKey property, object newValue)
    {
      // This unboxing cast needs a boxed double exactly; a boxed int throws InvalidCastException.
      var value = (double)newValue;
      // With bounds 0 and 10, both 0 and 10 pass but 10.5 throws.
      if (value < Minimum || value > Maximum)
        throw new System.ArgumentException("Value is out of range");

    }

  }
}
