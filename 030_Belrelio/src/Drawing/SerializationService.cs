using System.Text;
using System.Xml;
using Belrelio.Serialization;
using Belrelio.Compression;
using System.IO;
using System.Reflection;
using System;

namespace Belrelio.Drawing
{
	/// <summary>
	/// The port of the Journal serialization mechanism for general types.
	/// </summary>
	public class SerializationService : ITypeRegister
	{
		private const string version = "1.0";
		private const string application = "Grapholite";
		private const string extension = "grl";

		/// <summary>
		/// Created lazily on first use and then shared, so types registered through Register stay
		/// visible to every later read and write.
		/// </summary>
		private SerializationMetadata metadata;

		/// <summary>
		/// Gets the metadata reference for this serializer.
		/// </summary>
		protected SerializationMetadata Metadata
		{
			get
			{
				if (this.metadata == null)
				{
					this.metadata = new SerializationMetadata();
				}

				return this.metadata;
			}
		}

		/// <summary>
		/// Writes the value to string.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>Returned string.</returns>
		public string WriteToString(object value)
		{
			StringBuilder stringResult = new StringBuilder();
			Serializer writer = new Serializer(this.Metadata);
			// The XmlWriter is never flushed or closed here, so the text in the builder depends on
			// what the serializer flushes itself.
			writer.Serialize(value, XmlWriter.Create(stringResult), null);
			return stringResult.ToString();
		}
		/// <summary>
		/// Gets the value from string.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <returns>Recreated object.</returns>
		public object ReadFromString(string data)
		{
			Serializer reader = new Serializer(this.Metadata);
			// A null blob storage is passed, so content that needs binary blobs can only
			// round-trip through the package methods.
			var read = XmlReader.Create(new StringReader(data));
			return reader.Deserialize(read, null);
		}

		/// <summary>
		/// Writes the value to given stream.
		/// Stream will not be closed.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="stream">The stream to which the value is serialized.</param>
		public void WriteToStream(object value, Stream stream)
		{
			Serializer writer = new Serializer(this.Metadata);
			// The writer is not closed so the caller's stream stays open; the serializer must
			// flush it for the bytes to reach the stream.
			writer.Serialize(value, XmlWriter.Create(stream), null);
		}
		/// <summary>
		/// Gets the value from given stream.
		/// Stream will not be closed.
		/// </summary>
		/// <param name="stream">The stream from which the value is deserialized.</param>
		/// <returns>Recreated object.</returns>
		public object ReadFromStream(Stream stream)
		{
			Serializer reader = new Serializer(this.Metadata);
			return reader.Deserialize(XmlReader.Create(stream), null);
		}

		/// <summary>
		/// Registers all of the types in the specified assembly.
		/// </summary>
		/// <param name="assembly">The assembly.</param>
		public void Register(Assembly assembly)
		{
			this.Metadata.AddAssembly(assembly);
		}

		/// <summary>
		/// Registers the specified type.
		/// </summary>
		/// <param name="type">The type.</param>
		public void Register(Type type)
		{
			this.Metadata.AddType(type);
		}

		/// <summary>
		/// Serializes object into the given stream as a package.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="stream">The stream.</param>
		public void WriteToPackage(object value, Stream stream)
		{
			using (ZipPackage package = ZipPackage.Create(stream))
			{
				// first serialize information about the package itself.
				XmlWriter wr = XmlWriter.Create(package.WriteFile("header.xml", true));
				// The header is fully written and closed before the content entry is opened, so
				// the two package entries are never written at once.
				wr.WriteStartDocument(true);
				wr.WriteStartElement("File");
				wr.WriteAttributeString("application", application);
				wr.WriteAttributeString("version", version);
				wr.WriteEndElement();
				wr.WriteEndDocument();
				wr.Flush();
				wr.Close();

				// now serialize the main content
				wr = XmlWriter.Create(package.WriteFile("content.xml", true));
				Serializer writer = new Serializer(this.Metadata);
				// Blobs are saved into the same package while the content is written, each under a
				// name built from a running counter.
				writer.Serialize(value, wr, new ZipBlobStorage(package));
				wr.Close();
			}
		}
		/// <summary>
		/// Serialized the object into the package.
		/// </summary>
		/// <param name="value">The value to serialize.</param>
		/// <returns>Package serialized as a byte array.</returns>
		public byte[] WriteToPackage(object value)
		{
			MemoryStream ms = new MemoryStream();
			this.WriteToPackage(value, ms);
			// ToArray is read only after the package has been disposed, so the bytes include
			// everything written on dispose.
			return ms.ToArray();
		}
		/// <summary>
		/// Reads teh object from the given package.
		/// This method does not close the stream after deserialization is complete.
		/// </summary>
		/// <param name="stream">The stream to read package from.</param>
		/// <returns>Recreated object.</returns>
		public object ReadFromPackage(Stream stream)
		{
			using (ZipPackage package = ZipPackage.Open(stream))
			{
				// Only the content entry is read; the header is written but never checked on load.
				XmlReader rd = XmlReader.Create(package.ReadFile("content.xml"));
				Serializer reader = new Serializer(this.Metadata);
				return reader.Deserialize(rd, new ZipBlobStorage(package));
			}
		}
		/// <summary>
		/// Reads teh object from the given package.
		/// </summary>
		/// <param name="data">The serialized image data.</param>
		/// <returns>Recreated object.</returns>
		public object ReadFromPackage(byte[] data)
		{
			return this.ReadFromPackage(new MemoryStream(data));
		}

		/// <summary>
		/// Creates the clone of the specified source object.
		/// </summary>
		/// <typeparam name="T">The type of the object to duplicates.</typeparam>
		/// <param name="source">The object to clone.</param>
		/// <returns>New, independent object.</returns>
		public T CreateClone<T>(T source)
		{
			// The round trip goes through text without blob storage, so the clone is independent
			// of the source but limited to what the text form can hold.
			return (T)this.ReadFromString(this.WriteToString(source));
		}

		class ZipBlobStorage : ISerializationBlobStorage
		{
			private ZipPackage package;
			private int count;

			public ZipBlobStorage(ZipPackage package)
			{
				this.package = package;
			}

			public int Save(byte[] data)
			{
				var stream = this.package.WriteFile("stream" + count.ToString(), false);
				stream.Write(data, 0, data.Length);
				// Ids start at zero and grow by one per blob, for example "stream0", "stream1";
				// Load must rebuild the same names.
				return count++;
			}

			public byte[] Load(int id)
			{
				string name = "stream" + id;
				var stream = this.package.ReadFile(name);
				byte[] data = new byte[stream.Length];
				// Read is repeated until the whole blob has arrived or the entry ends.
				int offset = 0;
				while (offset < data.Length)
				{
					int read = stream.Read(data, offset, data.Length - offset);
					if (read <= 0)
					{
						break;
					}
					offset += read;
				}
				return data;
			}
		}
	}
}
