/*
 * Declares marker attributes: flags and a default value for methods or properties, and a
 * class-level prefix string fixed by the constructor.
 */
using System;
using Belrelio;

namespace Belrelio
{
  [AttributeUsageAttribute(AttributeTargets.Method | AttributeTargets.Property)]
  public sealed class AutomatedPropertyAttribute : Attribute
  {
    public bool IsNotNull { get; set; }
    public object DefaultValue { get; set; }
    public bool IsOwned { get; set; }

  }

  [AttributeUsageAttribute(AttributeTargets.Class)]
  public class DeclaresExtendedPropertiesAttribute : Attribute
  {
    public DeclaresExtendedPropertiesAttribute(string prefix)
    {
      this.Prefix = prefix;
    }
    /// <summary>
    /// The private setter means the prefix cannot change after construction.
    /// </summary>
    public string Prefix { get; private set; }
  }



}
