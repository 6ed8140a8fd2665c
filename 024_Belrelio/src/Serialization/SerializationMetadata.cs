/*
 * Keeps two maps: from each CLR type to the TypeSerializer that handles it, and from each stored
 * type name to its CLR type. The constructor registers serializers for primitives, Vector2D,
 * AffineTransform, Color and byte[]. AddAssembly and AddType then register every class marked with
 * StoredClassAttribute, using the serializer that SerializerAttribute names when one is present.
 * GetSerializer falls back to enum and list serializers for unregistered types. GetTypeByName
 * resolves the names found in the XML type attribute.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Xml = System.Xml;

namespace Belrelio.Serialization
{
	public sealed class SerializationMetadata
	{

		Dictionary<Type, TypeSerializer> serializers = new Dictionary<Type, TypeSerializer>();
		Dictionary<string, Type> typeNames = new Dictionary<string, Type>();

		public SerializationMetadata()
		{
			serializers.Add(typeof(string), new StringSerializer());
			serializers.Add(typeof(int),new IntSerializer());
			serializers.Add(typeof(bool),new BoolSerializer());
			serializers.Add(typeof(bool?),new NullableBoolSerializer());
			serializers.Add(typeof(double), new DoubleSerializer());
			serializers.Add(typeof(Vector2D), new VectorSerializer());
			serializers.Add(typeof(AffineTransform), new AffineTransformSerializer());
			serializers.Add(typeof(Color), new ColorSerializer());
			serializers.Add(typeof(byte[]), new ByteArraySerializer());

            // "byte[]" is the only name registered here. The other types listed above have
            // serializers but no stored name, so GetTypeByName throws for them.
            typeNames.Add("byte[]", typeof(byte[]));
		}

		public void AddAssembly ( Assembly assembly)
		{
			foreach (var t in assembly.DefinedTypes)
			{
				AddType(t.AsType());
			}

		}

		public void AddType(Type type)
		{
			// Only types carrying StoredClassAttribute are registered. Registering the same type
			// twice, or two types with the same stored name, throws ArgumentException from
			// Dictionary.Add.
			var storedClassAttr = type.GetTypeInfo().GetCustomAttribute<StoredClassAttribute>();
			if (storedClassAttr != null)
			{
				var serializerAttribute = type.GetTypeInfo().GetCustomAttribute<SerializerAttribute>();
				if (serializerAttribute == null)
				{
					serializers.Add(type, new ClassSerializer(type, storedClassAttr));
				}
				else
				{
					// The named serializer type needs a public constructor taking the type and its
					// StoredClassAttribute, in that order, because Activator.CreateInstance
					// matches arguments by position.
					serializers.Add(type, Activator.CreateInstance(serializerAttribute.SerializerType, new object[] {type,storedClassAttr}) as TypeSerializer);
				}
				typeNames.Add(storedClassAttr.Name, type);
			}

			var attr = type.GetTypeInfo().GetCustomAttribute<DeclaresExtendedPropertiesAttribute>();
			// Applies whether or not the type is a stored class. The value GetModelType returns is
			// not kept.
			if (attr != null) AutomatedType.GetModelType(type);
		}

		public void RegisterSerializer(Type type, TypeSerializer serializer)
		{
			// Indexer assignment replaces an existing entry, including a built-in one, instead of
			// throwing.
			serializers[type] = serializer;
		}

		public TypeSerializer GetSerializer(Type type)
		{
			TypeSerializer s = null;

			// An enum serializer is cached on first use. A list serializer is created anew on each
			// call and is not cached. A type that matches neither case yields null.
			if (!serializers.TryGetValue (type, out s))
			{
				if (type.GetTypeInfo().IsEnum)
				{
					s = new EnumSerializer(type);
					serializers.Add(type, s);
				}
				if (typeof(IList).GetTypeInfo().IsAssignableFrom(type.GetTypeInfo()))
				{
					s = new CollectionSerializer();
				}
			}

			return s;
		}

		public Type GetTypeByName(string name)
		{
			if (typeNames.ContainsKey(name))
				return typeNames[name];

			throw new SerializationException("Can't deserialize object. Unknown type: " + name);
		}
	}
}
