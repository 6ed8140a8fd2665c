/*
 * The entry point that writes an object as an XML document and reads it back. Each call creates
 * one SerializationContext, which carries the metadata, the optional blob storage and the optional
 * shared ObjectIdMap. Writing picks the root serializer by the object's runtime type. Reading
 * moves to the first element and resolves its "type" attribute through the metadata. The chosen
 * serializer then builds the object, after which the context runs its pending setters and
 * end-of-deserialization steps.
 */
using System;
using Xml = System.Xml;

using Belrelio.Serialization;

namespace Belrelio.Serialization
{
	public class Serializer
	{
		public SerializationMetadata Metadata { get; private set; }

		public Serializer(SerializationMetadata metadata)
		{
			if (metadata == null)
				throw new ArgumentNullException("metadata");
			Metadata = metadata;
		}

		/// <summary>
		/// blobStorage and sharedObjectIdMap may be null; both are passed unchanged to the new
		/// context.
		/// </summary>
		public void Serialize(object target, Xml.XmlWriter writer, ISerializationBlobStorage blobStorage = null, ObjectIdMap sharedObjectIdMap = null)
		{
			var context = new SerializationContext(this, blobStorage, sharedObjectIdMap);

			writer.WriteStartDocument(true);
			Serialize(target, writer, "Root", context);
			writer.WriteEndDocument();
			writer.Flush();
		}

		private void Serialize(object target, Xml.XmlWriter writer, string tagName, ISerializationContext context)
		{
			var ts = context.GetSerializer(target.GetType());
			ts.Serialize(target, writer, "Root", context);
		}

		/// <summary>
		/// Stops on the first element node, or at the end of input if there is none.
		/// </summary>
		private void ReadElement(Xml.XmlReader reader)
		{
			while (reader.Read())
			{
				if (reader.NodeType == Xml.XmlNodeType.Element)
					break;
			}
		}
		private object Deserialize(Xml.XmlReader reader, SerializationContext context)
		{
			var type = context.GetTypeByName(reader.GetAttribute("type"));

			object target = null;
			var ts = context.GetSerializer(type);
			ts.Deserialize(ref target, reader, type, context);

			// Runs after the whole root object has been read, pending setters first and then the
			// end-of-deserialization steps.
			context.ApplyPendingSetters();
			context.ApplyEndDeserialization();

			return target;
		}

		public object Deserialize(Xml.XmlReader reader, ISerializationBlobStorage blobStorage = null, ObjectIdMap sharedObjectIdMap = null)
		{
			var context = new SerializationContext(this, blobStorage, sharedObjectIdMap);

			ReadElement(reader);
			return Deserialize(reader, context);
		}
	}
}
