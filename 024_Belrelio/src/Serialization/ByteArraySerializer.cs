/*
 * Writes a byte array in one of two forms, and EncodeAsAttribute picks the form. When the context
 * has blob storage, the attribute holds the integer id that BlobStorage.Save returned. Otherwise
 * the array goes inline as a base64 element. FromAttribute loads the array back by that id, and
 * Deserialize reads the inline element.
 */
using System;
using Xml = System.Xml;

namespace Belrelio.Serialization
{
	public class ByteArraySerializer: TypeSerializer
	{
		public override void Deserialize (ref object target, Xml.XmlReader reader, Type type, ISerializationContext context)
		{
			// The "lenght" attribute must be present and numeric, because XmlConvert.ToInt32
			// throws otherwise. The array itself is rebuilt from the base64 text.
			var lenght = Xml.XmlConvert.ToInt32 (reader.GetAttribute ("lenght"));
			if (reader.IsEmptyElement) {
				target = new byte[0];
				return;
			}
			// Moves the reader onto the text node that holds the base64 content.
			reader.Read ();

			var data = Convert.FromBase64String(reader.Value);
			target = data;

			// Advances up to the first end element, which leaves the reader on this element's end
			// tag.
			while (reader.Read ()) {
				if (reader.NodeType == Xml.XmlNodeType.EndElement)
					break;
			}
		}

		public override void Serialize (object target, Xml.XmlWriter writer, string tag, ISerializationContext context)
		{
			writer.WriteStartElement (tag);
			// The name "byte[]" is the one SerializationMetadata maps to byte[], so GetTypeByName
			// can resolve it on read.
			writer.WriteAttributeString (typeAttributeName, "byte[]");
			var data = (byte[])target;
			writer.WriteAttributeString("lenght", Xml.XmlConvert.ToString(data.Length));

			writer.WriteBase64(data, 0, data.Length);
			writer.WriteEndElement ();
		}

		public override bool EncodeAsAttribute (object target, ISerializationContext context)
		{
			return context.BlobStorage != null;
		}

		public override string ToAttribute (object value, ISerializationContext context)
		{
			return  Xml.XmlConvert.ToString(context.BlobStorage.Save ((byte[])value));

		}

		public override object FromAttribute (string value, ISerializationContext context)
		{
			var id = Xml.XmlConvert.ToInt32 (value);

			return context.BlobStorage.Load (id);
		}
	}
}
