using System;
using System.Reflection;
using System.Xml;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Belrelio.Serialization
{
	/// <summary>
	/// Writes a class instance as an element holding its StoredPropertyAttribute properties. Each
	/// object gets an id, so an object met again is written with a ref attribute only.
	/// </summary>
	public class ClassSerializerBase : TypeSerializer
	{
		private Type type;
		private StoredClassAttribute storedAttribute;
		private PropertyDataCollection properties;

		public ClassSerializerBase(Type type, StoredClassAttribute storedAttribute)
		{
			this.type = type;
			this.storedAttribute = storedAttribute;
		}


		public Type Type { get { return this.type; } }
		public StoredClassAttribute StoredAttribute { get { return this.storedAttribute; } }

		public override void Serialize(object target, XmlWriter writer, string tag, ISerializationContext context)
		{
			writer.WriteStartElement(tag);
			writer.WriteAttributeString(typeAttributeName, StoredAttribute.Name);

			if (context.IsMarkedSerialized(target))
			{
				writer.WriteAttributeString(refAttributeName, XmlConvert.ToString(context.GetId(target)));
			}
			else
			{
				writer.WriteAttributeString(idAttributeName, XmlConvert.ToString(context.GetId(target)));
				// Marked before its properties are written, so a cycle leading back to this object
				// ends in a ref element instead of recursing.
				context.MarkSerialized(target);

				// All attributes must be written before any child element, hence two passes. This
				// one writes attribute values and Reference ids.
				foreach (var prop in GetPropertiesToSerialize(target))
				{
					var propertyValue = prop.GetValue(target);

					if (propertyValue != null && prop.ShouldSerialize(target))
					{
						var serializer = context.GetSerializer(propertyValue.GetType());

						// first serialize as attribute
						if (serializer.EncodeAsAttribute(propertyValue, context))
						{
							writer.WriteAttributeString(prop.StoredName, serializer.ToAttribute(propertyValue, context));
						}
						// if it cannot be encoded and the mode is Reference, it is serialized by reference
						else if (prop.StoreMode == PropertyStoreMode.Reference)
						{
							writer.WriteAttributeString(prop.StoredName, XmlConvert.ToString(context.GetId(propertyValue)));
						}
					}
				}

				// In this pass, only Inline values that cannot be attributes become child
				// elements. Other values that cannot be attributes are not written.
				foreach (var prop in GetPropertiesToSerialize(target))
				{
					var propertyValue = prop.GetValue(target);

					if (propertyValue != null && prop.ShouldSerialize(target))
					{
						// then try to serialize inline
						var serializer = context.GetSerializer(propertyValue.GetType());

						if (!serializer.EncodeAsAttribute(propertyValue, context) && prop.StoreMode == PropertyStoreMode.Inline)
						{
							serializer.Serialize(propertyValue, writer, prop.StoredName, context);
						}
					}
				}
			}

			writer.WriteEndElement();
		}

		public PropertyDataCollection Properties
		{
			get
			{
				if (properties == null)
				{
					CreateProperties();
				}
				return this.properties;
			}
		}

		/// <summary>
		/// Creates a property instance
		/// </summary>
		/// <returns>The property instance</returns>
		/// <param name="propertyName">Property name</param>
		/// <param name="propertyType">Property type</param>
		/// <param name="ownerType">The owner type, i.e. the type of the property container</param>
		/// <param name="storedAttribute">Stored attribute.</param>
		private IPropertyData CreatePropertyData(string propertyName, Type propertyType, Type ownerType, StoredPropertyAttribute storedAttribute)
		{
			// Create an instance of Belrelio.Serialization.PropertyData<OwnerType, PropertyType>
			var propdataType = typeof(PropertyData<,>);
			// PropertyData<ownerType, propertyType> needs a constructor taking (string,
			// StoredPropertyAttribute).
			return Activator.CreateInstance(propdataType.MakeGenericType(new Type[] { ownerType, propertyType }), propertyName, storedAttribute) as IPropertyData;
		}

		/// <summary>
		/// Gets the class properties. Override this method to create your property objects
		/// </summary>
		protected virtual void CreateProperties()
		{
			// Add default properties
			properties = new PropertyDataCollection();

			foreach (var pi in this.Type.GetRuntimeProperties())
			{
				var attr = pi.GetCustomAttribute<StoredPropertyAttribute>();

				if (attr != null)
				{
					properties.Add(CreatePropertyData(pi.Name, pi.PropertyType, this.Type, attr));
				}
			}
		}

		/// <summary>
		/// Returns the property instance for the specified property name
		/// </summary>
		/// <returns>The property.</returns>
		/// <param name="name">Property name.</param>
		protected virtual IPropertyData GetProperty(string name)
		{
			if (Properties.Contains(name))
				return Properties[name];
			else
				return null;
		}

		/// <summary>
		/// Returns the properties to serialize for a class instance. Override this method if you
		/// want to modify the list of properties to be serialized.
		/// </summary>
		/// <returns>The properties to serialize.</returns>
		/// <param name="target">The class instance being serialized.</param>
		protected virtual IEnumerable<IPropertyData> GetPropertiesToSerialize(object target)
		{
			return Properties;
		}

		/// <summary>
		/// Deserializes a class instance.
		/// </summary>
		/// <param name="reader">The Xml reader used for deserializing</param>
		/// <param name="type">The target class type</param>
		/// <param name="context">The serialization context</param>
		/// <param name="getValue">Returns the value of a class instance property.</param>
		/// <param name="setValue">Sets the value of a class instance property.</param>
		public void DeserializeInternal(XmlReader reader, Type type, ISerializationContext context, Action<IPropertyData,object> setValue, Func<IPropertyData,object> getValue)
		{
			while (reader.MoveToNextAttribute())
			{
				// These attributes describe the element itself, not a property.
				if (reader.Name == typeAttributeName || reader.Name == idAttributeName)
				{
					continue;
				}

				var prop = GetProperty(reader.Name);

				if (prop != null)
				{
					if (prop.StoreMode == PropertyStoreMode.Reference)
					{
						var refId = XmlConvert.ToInt32(reader.Value);

						// The setter is deferred even when the referenced object is already known.
						if (context.AlwaysUsePendingSetter)
						{
							context.AddPendingSetter(setValue, prop, refId);
						}
						else
						{
							var refValue = context.GetObjectByID(refId);
							if (refValue != null)
								setValue(prop, refValue);
							else
							{
								// The specified object has not been deserialized yet. Delay
								// until the whole deserialization process is finished.
								context.AddPendingSetter(setValue, prop, refId);
							}
						}
					}
					else
					{
						var serializer = context.GetSerializer(prop.PropertyType);
						setValue(prop, serializer.FromAttribute(reader.Value, context));
					}
				}
			}

			// Moves back to the element so IsEmptyElement refers to it, not to the last attribute.
			reader.MoveToElement();

			if (!reader.IsEmptyElement)
			{
				while (reader.Read())
				{
					// Each child is consumed whole by its serializer, so the first end element
					// seen closes this element.
					if (reader.NodeType == XmlNodeType.EndElement)
						break;

					if (reader.NodeType == XmlNodeType.Element)
					{
						var prop = GetProperty(reader.Name);

						if (prop != null)
						{
							// For a writable property, the child's type attribute picks the
							// concrete type; a collection has none and uses its declared type. A
							// read-only property is filled in place using its declared type.
							bool canWrite = prop.CanWrite || IsImmutable();
							Type serializationType = null;
							string typeName = null;

							if (canWrite)
							{
								typeName = reader.GetAttribute(typeAttributeName);
								serializationType = typeName != null ? context.GetTypeByName(typeName) : prop.PropertyType;
							}
							else
							{
								serializationType = prop.PropertyType;
							}

							var serializer = context.GetSerializer(serializationType);

							object oldValue = null;
							// For a read-only property, the current value is handed to the
							// serializer to fill, then set back.
							if (!prop.CanWrite)
							{
								oldValue = getValue(prop);
							}

							serializer.Deserialize(ref oldValue, reader, serializationType, context);
							setValue(prop, oldValue);
						}
						else if (!reader.IsEmptyElement)
						{
							// Unknown child: read up to its own end element.
							int depth = reader.Depth;
							while (reader.Read() && !(reader.NodeType == XmlNodeType.EndElement && reader.Depth == depth))
							{
							}
						}
					}
				}
			}
		}

		protected virtual bool IsImmutable()
		{
			return false;
		}

		/// <summary>
		/// Class instances never go into attributes, so a parent writes them by reference or
		/// inline.
		/// </summary>
		public override bool EncodeAsAttribute(object target, ISerializationContext context)
		{
			return false;
		}
	}
}
