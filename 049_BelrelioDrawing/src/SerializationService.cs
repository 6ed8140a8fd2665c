/*
 * Turns object graphs into XML and back, as strings, plain streams or zip packages. All calls
 * share one lazily created SerializationMetadata, which Register fills with assemblies and types.
 * Each call builds a new Serializer over that metadata, so whatever is registered before a call is
 * what it uses. A package holds header.xml with application and version attributes, and
 * content.xml with the serialized graph. It also holds numbered entries written by ZipBlobStorage
 * for byte blobs the serializer hands off.
 */
using Belrelio;
using Belrelio.Serialization;
using System;
using System.Linq;
using System.Text;
using Belrelio.Compression;
using System.IO;
using System.Xml;
using System.Reflection;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Service pro serializaci a deserializaci
    /// </summary>
    public class SerializationService : ITypeRegister
    {
        #region Constants
        readonly string version = "1.0";
        readonly string application = "Grapholite";
        const string extension = "grl";
        #endregion

        #region Fields
        SerializationMetadata metadata;
        #endregion

        #region Constructors
        public SerializationService()
        {
        }

        /// <summary>
        /// Names the application and the version that package headers are written with; the
        /// platform version (e.g. "3.0,Desktop") is not written.
        /// </summary>
        public SerializationService(string application, string version, string platformVersion)
        {
            this.application = application;
            this.version = version;
        }
        #endregion

        #region Properties
        protected SerializationMetadata Metadata
        {
            get 
            {
                // Created on first use, so Register and every read or write share one instance for
                // the service's lifetime.
                if (metadata == null)
                    metadata = new SerializationMetadata();
                return metadata; 
            }
        }
        #endregion

        #region API
        public string WriteToString(object value, ObjectIdMap sharedObjectIdMap = null)
        {
            StringBuilder s = new StringBuilder();
            Serializer serializer = new Serializer(Metadata);
            serializer.Serialize(value, XmlWriter.Create(s), null, sharedObjectIdMap);
            return s.ToString();
        }

        public object ReadFromString(string data, ObjectIdMap sharedObjectIdMap = null)
        {
            Serializer serializer = new Serializer(Metadata);
            object result;
            result = serializer.Deserialize(XmlReader.Create(new StringReader(data)), null, sharedObjectIdMap);
            return result;
        }

        public void WriteToStream(object value, Stream stream)
        {

            Serializer serializer = new Serializer(Metadata);
            serializer.Serialize(value, XmlWriter.Create(stream), null);
        }

        public object ReadFromStream(Stream stream)
        {
            Serializer serializer = new Serializer(Metadata);
            return serializer.Deserialize(XmlReader.Create(stream), null);
        }

        public void Register(Assembly assembly)
        {
            Metadata.AddAssembly(assembly);
        }

        public void Register(Type type)
        {
            Metadata.AddType(type);
        }

        public void WriteToPackage(object value, Stream stream)
        {
            using (ZipPackage package = ZipPackage.Create(stream))
            {
                // Nothing in ReadFromPackage reads header.xml; it only records the application and
                // version strings given to this service.
                var header = XmlWriter.Create(package.WriteFile("header.xml", true));
                header.WriteStartDocument(true);
                header.WriteStartElement("File");
                header.WriteAttributeString("application", application);
                header.WriteAttributeString("version", version);
                header.WriteEndElement();
                header.WriteEndDocument();
                header.Flush();
                header.Close();
                var content = XmlWriter.Create(package.WriteFile("content.xml", true));
                Serializer serializer = new Serializer(Metadata);
                // Blobs saved during this call go into the same package as stream0, stream1 and so
                // on, numbered by ZipBlobStorage.
                serializer.Serialize(value, content, new ZipBlobStorage(package));
                content.Close();
            }
        }

        public byte[] WriteToPackage(object value)
        {
            // ToArray works on a MemoryStream even after it has been closed, so the bytes can be
            // read after the package is disposed.
            MemoryStream stream = new MemoryStream();
            WriteToPackage(value, stream);
            return stream.ToArray();
        }

        public object ReadFromPackage(Stream stream)
        {
            using (ZipPackage package = ZipPackage.Open(stream))
            {
                var content = XmlReader.Create(package.ReadFile("content.xml"));
                Serializer serializer = new Serializer(Metadata);
                // Deserialization finishes before the using block disposes the package, so blobs
                // can still be loaded from it during the read.
                return serializer.Deserialize(content, new ZipBlobStorage(package));
            }
        }

        public object ReadFromPackage(byte[] data)
        {
            return ReadFromPackage(new MemoryStream(data));
        }

        /// <summary>
        /// Maps blob ids to package entries. Save writes the data as "stream" plus a running
        /// counter and returns that counter, and Load reads the entry with that name back. Example:
        /// the first two Saves create stream0 and stream1 and return 0 and 1.
        /// </summary>
        class ZipBlobStorage : ISerializationBlobStorage
        {
            ZipPackage package;
            /// <summary>
            /// Per-instance counter, so ids start at 0 for each package.
            /// </summary>
            int count = 0;

            public ZipBlobStorage(ZipPackage package)
            {
                this.package = package;
            }

            public int Save(byte[] data)
            {
                Stream stream = package.WriteFile("stream" + count.ToString(), false);
                stream.Write(data, 0, data.Length);
                return count++;
            }

            public byte[] Load(int id)
            {
                string fileName = "stream" + id;
                Stream stream = package.ReadFile(fileName);
                byte[] data = new byte[stream.Length];
                stream.Read(data, 0, (int)stream.Length);
                return data;
            }
        }
        #endregion

        public T CreateClone<T>(T source)
        {
            // Deep copy made by a round trip through the XML string form. It works only for what
            // the metadata can serialize, and returns a newly built graph.
            return (T)ReadFromString(WriteToString(source));
        }
    }
}
