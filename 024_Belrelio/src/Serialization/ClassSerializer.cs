/*
 * Reads a mutable class from XML. An element with a ref attribute resolves to an object already
 * registered under that id. Otherwise a new instance is created through its parameterless
 * constructor, registered under its id and filled property by property via DeserializeInternal.
 */
using Belrelio.Core;
using System;
using System.Xml;

namespace Belrelio.Serialization
{
    public class ClassSerializer : ClassSerializerBase
    {
        public ClassSerializer(Type type, StoredClassAttribute storedAttribute) : base(type, storedAttribute)
        {
        }

        public override void Deserialize(ref object target, XmlReader reader, Type type, ISerializationContext context)
        {
            string idAttribute = reader.GetAttribute(TypeSerializer.idAttributeName);
            string refAttribute = reader.GetAttribute(TypeSerializer.refAttributeName);

            object result;
            if (!string.IsNullOrEmpty(refAttribute))
            {
                int refId = XmlConvert.ToInt32(refAttribute);
                result = context.GetObjectByID(refId);
            }
            else
                result = DeserializeCore(reader, type, context, idAttribute);

            target = result;
        }

        internal virtual object DeserializeCore(XmlReader reader, Type type, ISerializationContext context, string idAttribute)
        {
            object newObject = Activator.CreateInstance(type);
            // The object is registered before its properties are read, so nested elements with a
            // ref back to it can find it.
            RegisterObjectId(context, idAttribute, newObject);

            var deserializable = newObject as ISupportDeserialization;
            if (deserializable != null)
            {
                context.AddSupportDeserialization(deserializable);
                deserializable.BeginDeserialization();
            }

            DeserializeInternal(
                reader,
                type,
                context,
                (prop, value) =>
                {
                    if (prop.CanWrite)
                        prop.SetValue(newObject, value);
                },
                prop => prop.GetValue(newObject));
            return newObject;
        }

        internal static void RegisterObjectId(ISerializationContext context, string idAttribute, object obj)
        {
            // A missing or empty id leaves the object unregistered with the context.
            if (!string.IsNullOrEmpty(idAttribute))
            {
                int id = XmlConvert.ToInt32(idAttribute);
                context.RegisterObject(obj, id);
            }
        }
    }
}
