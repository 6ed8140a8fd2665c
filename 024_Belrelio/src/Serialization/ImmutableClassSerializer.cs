/*
 * Reads classes that cannot be changed after construction. Every property value read is gathered
 * by name, and the subclass's CreateInstance builds the object from them at the end.
 */
using Belrelio.Core;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Belrelio.Serialization
{
    /// <summary>
    /// Сериализатор для неизменяемых классов. Все прочитанные значения свойств передаются в CreateInstance при создании экземпляра класса.
    /// </summary>
    public abstract class ImmutableClassSerializer : ClassSerializer
    {
        public ImmutableClassSerializer(Type type, StoredClassAttribute storedAttribute) : base(type, storedAttribute)
        {
        }

        internal override object DeserializeCore(XmlReader reader, Type type, ISerializationContext context, string idAttribute)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            DeserializeInternal(
                reader,
                type,
                context,
                (prop, value) =>
                {
                    // A property name seen twice throws on Add.
                    values.Add(prop.PropertyName, value);
                },
                prop => null);
            object newObject = this.CreateInstance(values);
            // Registration happens only after construction, so this object is not yet registered
            // while its own element is being read.
            RegisterObjectId(context, idAttribute, newObject);
            return newObject;
        }

        protected abstract object CreateInstance(IDictionary<string, object> propertyValues);

        protected T GetValue<T>(IDictionary<string, object> propertyValues, string name, T defaultValue)
        {
            // Missing names give defaultValue; a stored value of another type throws on the cast.
            if (propertyValues.ContainsKey(name))
                return (T)propertyValues[name];
            return defaultValue;
        }

        protected override bool IsImmutable()
        {
            return true;
        }
    }
}
