using System;
using System.IO;
using System.Xml;

namespace Belrelio.Serialization
{
    /// <summary>
    /// Represents serializer/deserializer
    /// </summary>
	[ExcludeDocumentation]
	public class Serializer
	{
		public Serializer(SerializationMetadata metadata)
		{
			// Fails early, since every context built later reads this metadata.
			if (metadata == null) throw new ArgumentNullException("metadata");
			this.Metadata = metadata;

		}

		public SerializationMetadata Metadata { get; private set; }

		/// <summary>
		/// Serializes a given instance to XML text contentss
		/// </summary>
		/// <param name="target">The instance to serialize</param>
		/// <param name="writer">XML writer to represent the instance</param>
		/// <param name="blobStorage">An optional storage for the objects that don't get serialized as XML</param>

		public void Serialize(object target, XmlWriter writer, ISerializationBlobStorage blobStorage = null)
		{
            // A fresh context per call keeps blob store and lookup state from leaking between
            // documents.
            SerializationContext context = new SerializationContext(this, blobStorage);
			// Writes a standalone declaration before the single root element.
			writer.WriteStartDocument(true);
			this.Serialize(target, writer, ROOT, context);
			writer.WriteEndDocument();
			// Flushes so the caller's stream holds the whole document on return.
			writer.Flush();

		}

        const string ROOT = "Root";

		private void Serialize(object target, XmlWriter writer, String tagName, ISerializationContext context)
		{
			var serializer = context.GetSerializer(target.GetType());
			// Every top-level object is written under the fixed tag ROOT.
			serializer.Serialize(target, writer, ROOT, context);

		}

		private void ReadElement(XmlReader reader)
		{
			// Advances past the declaration and whitespace to the first element; at end of input
			// the reader is left at its end.
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element)
					return;
			}
		}

		private Object Deserialize(XmlReader reader, SerializationContext context)
		{
			var t = context.GetTypeByName(reader.GetAttribute("type"));
			Object result = null;
			context.GetSerializer(t).Deserialize(ref result, reader, t, context);
			// Setters queued while reading run only after the whole tree exists, then
			// end-of-deserialization hooks run.
			context.ApplyPendingSetters();
			context.ApplyEndDeserialization();
			return result;
		}

		/// <summary>
		/// Deserializes an instance
		/// </summary>
		/// <param name="reader">XML reader that represents an instance</param>
		/// <param name="blobStorage">Stream with binary data that the object tree references</param>
		public Object Deserialize(XmlReader reader, ISerializationBlobStorage blobStorage = null)
		{
			SerializationContext context = new SerializationContext(this, blobStorage);
			ReadElement(reader);
			return Deserialize(reader, context);

        }

    }

}
