/*
 * Marks a property with a Type given at construction and exposed read-only as StyleInterface.
 */
using System;

namespace Belrelio
{

	[AttributeUsage(AttributeTargets.Property)]
	public class StyledAttribute : Attribute
	{
		public StyledAttribute(Type styleInterface)
		{
			this.StyleInterface = styleInterface;
		}

		public Type StyleInterface { get; private set; }
	}
}
