using System;

namespace Belrelio
{
    /// <summary>
    /// Specifies that the class declares properties that are defined outside of its body and can only be accessed using extensions features of Automated model.
    /// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class DeclaresExtendedPropertiesAttribute : Attribute
	{
		public DeclaresExtendedPropertiesAttribute(string prefix)
		{
			// Used with a dot before each extended property name, so an empty or blank prefix
			// disables extension handling.
			Prefix = prefix;
		}
		
        /// <summary>
        /// Gets a string that will be used as prefix for all properties declared in other classes.
        /// The prefix, final dot and name of actual property will be used for name of extended property.
        /// </summary>
		public string Prefix { get; private set; }
	}
}
