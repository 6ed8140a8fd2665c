/*
 * Marks a property or method of an Automated type whose settings AutomatedType copies into the
 * matching AutomatedPropertyKey when it describes that type.
 */
using System;
using Belrelio.Serialization;

namespace Belrelio
{
	/// <summary>
	/// Defines a property of Belrelio.Automated element
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
	public sealed class AutomatedPropertyAttribute : Attribute
	{
		public bool IsNotNull { get; set; }
		
		public object DefaultValue { get; set; }

		public bool IsOwned { get; set; }

		public PropertyStoreMode StoreMode { get; set; }
	}
}
