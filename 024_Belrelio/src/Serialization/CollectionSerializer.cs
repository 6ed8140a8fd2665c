/*
 * Writes an IList as one element with an Item child for each entry, and reads such an element back
 * into a list. When writing, each item's serializer is picked by its runtime type; when reading,
 * it is picked by the item's type attribute.
 */
using System;
using System.Collections;
using System.Xml;

namespace Belrelio.Serialization
{
    public class CollectionSerializer : TypeSerializer
    {
        #region Serializer overrides

        public override void Serialize(object target, XmlWriter writer, string tag, ISerializationContext context)
        {
            IList collection = target as IList;

            // An empty list writes no element at all.
            if (collection.Count<=0) return;

            writer.WriteStartElement(tag);
            foreach (object item in collection)
            {
                // Each item uses the serializer for its own runtime type, so lists of mixed types
                // are handled item by item.
                context.GetSerializer(item.GetType()).Serialize(item, writer, "Item", context);
            }

            writer.WriteEndElement();
        }

        public override void Deserialize(ref object target, XmlReader reader, Type type, ISerializationContext context)
        {
            // The list is filled in place; when target is null a new instance of type is created.
            if (target == null)
                target = Activator.CreateInstance(type);
            IList list = target as IList;
            // MoveToElement returns from any attribute to the element so IsEmptyElement applies to
            // it; an empty element leaves the list unfilled.
            reader.MoveToElement();

            if (!reader.IsEmptyElement)
            {

                // Each item serializer must consume its own element so that the next end tag seen
                // here is the collection's own.
                while (reader.Read())
                {

                    if (reader.NodeType == XmlNodeType.EndElement) //если это конечный тэг -- выходим
                        break;

                    if (reader.NodeType == XmlNodeType.Element) //если это начальный элемент, то читаем значение
                    {
                        Type t = context.GetTypeByName(reader.GetAttribute(typeAttributeName));
                        object item = null;
                        context.GetSerializer(t).Deserialize(ref item, reader, t, context);
                        list.Add(item);
                    }

                }
            }
        }

        #endregion

        public override bool EncodeAsAttribute(object target, ISerializationContext context)
        {
            return false;
        }
    }
}
