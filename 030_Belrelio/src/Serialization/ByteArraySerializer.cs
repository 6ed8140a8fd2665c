/*
 * Serializes byte arrays in one of two forms. Without blob storage, an array becomes an element
 * with base64 text and a length attribute. When the context has blob storage, the array is saved
 * there instead and the attribute holds the integer key that Save returns. Deserialize reads only
 * the element form, while FromAttribute loads the array back by its key.
 */
using System;
using System.Xml;

namespace Belrelio.Serialization
{
    [ExcludeDocumentation]
    public class ByteArraySerializer : TypeSerializer
    {
        public override void Deserialize(ref object target, XmlReader reader, Type type, ISerializationContext context)
        {
            var lenght = XmlConvert.ToInt32(reader.GetAttribute("lenght"));
            // A self-closing element has no text node, so it yields an empty array.
            if (reader.IsEmptyElement)
            {
                target = new byte[0];
                return;
            }
            // Moves onto the text node holding the base64 content.
            reader.Read();
            var buffer = Convert.FromBase64String(reader.Value);
            // The loop below skips to the element's end tag, so the caller resumes after this
            // value.
            target = buffer;
            while (reader.Read() && reader.NodeType != XmlNodeType.EndElement) ;
        }

        public override void Serialize(object target, XmlWriter writer, string tag, ISerializationContext context)
        {
            writer.WriteStartElement(tag);
            writer.WriteAttributeString(typeAttributeName, "byte[]");
            var buffer = (byte[])target;
            writer.WriteAttributeString("lenght", XmlConvert.ToString(buffer.Length));
            writer.WriteBase64(buffer, 0, buffer.Length);
            writer.WriteEndElement();
        }

        public override bool EncodeAsAttribute(object target, ISerializationContext context)
        {
            // The choice of form depends only on whether storage exists, not on the array's size.
            return context.BlobStorage != null;
        }

        public override string ToAttribute(object value, ISerializationContext context)
        {
            // The key is written as text and is parsed back with ToInt32 in FromAttribute.
            return XmlConvert.ToString(context.BlobStorage.Save((byte[])value));
        }

        public override object FromAttribute(string value, ISerializationContext context)
        {
            return context.BlobStorage.Load(XmlConvert.ToInt32(value));
        }
    }
}
