/*
 * Marks a class or interface as stored under a name that SerializationMetadata maps back to the
 * type. Subclasses do not inherit the mark.
 */
using System;

namespace Belrelio.Serialization
{
	[AttributeUsage(AttributeTargets.Class|AttributeTargets.Interface, Inherited = false)]
	public sealed class StoredClassAttribute:Attribute
	{
		string name;

		public StoredClassAttribute (string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return name; }
		}
	}
}
