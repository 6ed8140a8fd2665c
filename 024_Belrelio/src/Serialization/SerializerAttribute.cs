/*
 * Names a serializer type for a class or property. For stored classes,
 * SerializationMetadata.AddType creates it with the class's type and its StoredClassAttribute.
 */
using System;

namespace Belrelio.Serialization
{
	[AttributeUsage(AttributeTargets.Class|AttributeTargets.Property)]
	public sealed class SerializerAttribute:Attribute
	{
		Type serializerType;

		public SerializerAttribute (Type serializerType)
		{
			this.serializerType = serializerType;
		}

		public Type SerializerType
		{
			get { return serializerType; }
		}
	}
}
