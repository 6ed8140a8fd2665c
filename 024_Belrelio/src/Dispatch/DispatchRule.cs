/*
 * Matches a key, either a Type or an object whose runtime type is used, against an interface, and
 * ranks matching keys by precedence.
 */
using System;

namespace Belrelio.Dispatch
{
	[ExcludeDocumentation]
	internal abstract class DispatchRule
	{
		public abstract bool Match(object key);
		public abstract int GetPrecedence(object key);
	}

	[ExcludeDocumentation]
	internal class InterfaceDispatchRule : DispatchRule
	{
		public InterfaceDispatchRule(Type type)
		{
			if(!type.IsInterface)
				throw new ArgumentException();
			Type = type;
		}

		public Type Type { get; private set; }

		public override bool Match(object key)
		{
			var type = (key as Type) ?? key.GetType();
			return Type.IsAssignableFrom(type);
		}
		
		public override int GetPrecedence(object key)
		{
			var prec = 0;
			var type = (key as Type) ?? key.GetType();
			// Counts how many types up the base chain still implement the interface, minus one.
			// Example: C extends B, B implements it, object does not, so the result is 1.
			while (Type.IsAssignableFrom(type))
			{
				type = type.BaseType;
				prec++;
			}
			return prec - 1;
		}
	}
}
