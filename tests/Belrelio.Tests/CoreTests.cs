/*
 * Tests the core library: XML serialization of attributed classes, the container with type
 * dispatch, localization lookup, the zip factory and PDF output. Shape stores values through
 * AutomatedPropertyKey fields and Record through plain stored properties. CreateSerializer
 * registers both for round trips through Write and Deserialize. The describer classes give the
 * dispatch test one implementation for Shape and one for Circle, linked through Base.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Belrelio;
using Belrelio.Compression;
using Belrelio.Dispatch;
using Belrelio.Pdf;
using Belrelio.Serialization;
using Xunit;

namespace Belrelio.Tests
{
	[StoredClass("Tests.Shape")]
	public class Shape : Automated
	{
		/// <summary>
		/// This key carries the default 10.0. A new Shape reports that value, and the serializer
		/// leaves it out of the XML.
		/// </summary>
		public static readonly AutomatedPropertyKey WidthPropertyKey = new AutomatedPropertyKey(10.0);
		public static readonly AutomatedPropertyKey NamePropertyKey = new AutomatedPropertyKey();
		public static readonly AutomatedPropertyKey ChildPropertyKey = new AutomatedPropertyKey();

		[AutomatedProperty]
		public double Width { get { return (double)GetValue(WidthPropertyKey); } set { SetValue(WidthPropertyKey, value); } }

		[AutomatedProperty]
		public string Name { get { return (string)GetValue(NamePropertyKey); } set { SetValue(NamePropertyKey, value); } }

		[AutomatedProperty]
		public Shape Child { get { return (Shape)GetValue(ChildPropertyKey); } set { SetValue(ChildPropertyKey, value); } }
	}

	public class Circle : Shape { }

	[StoredClass("Tests.Record")]
	public class Record
	{
		[StoredProperty]
		public byte[] Data { get; set; }

		[StoredProperty]
		public Record Next { get; set; }

		[StoredProperty]
		public string Name { get; set; }
	}

	[DispatchInterface(Key = typeof(Shape), SupportInheritance = true, IsStateful = true)]
	public interface IDescriber
	{
		string Describe();
	}

	public class ShapeDescriber : InheritableStatefulImplementation<Shape, IDescriber>, IDescriber
	{
		public virtual string Describe() { return "shape"; }
	}

	public class CircleDescriber : ShapeDescriber
	{
		/// <summary>
		/// Base reaches the implementation for the base type Shape, so a Circle describes itself as
		/// "circle of shape".
		/// </summary>
		public override string Describe() { return "circle of " + Base.Describe(); }
	}

	public class DescriberAttribute : TypeDispatchAttribute
	{
		public DescriberAttribute(Type dispatchType) : base(dispatchType) { }
		/// <summary>
		/// Ties this attribute to IDescriber. The constructor argument names the type that the
		/// marked class serves once the container registers the assembly.
		/// </summary>
		public override Type InterfaceType { get { return typeof(IDescriber); } }
	}

	[Describer(typeof(Shape))]
	public class RegisteredShapeDescriber : ShapeDescriber { }

	[Describer(typeof(Circle))]
	public class RegisteredCircleDescriber : CircleDescriber { }

	public class CoreTests
	{
		static string Write(Serializer serializer, object value)
		{
			var text = new StringWriter();
			// The writer is disposed before the text is read, so everything it buffered has
			// reached the StringWriter.
			using (var writer = XmlWriter.Create(text))
				serializer.Serialize(value, writer);
			return text.ToString();
		}

		static Serializer CreateSerializer()
		{
			var metadata = new SerializationMetadata();
			metadata.AddType(typeof(Shape));
			metadata.AddType(typeof(Record));
			return new Serializer(metadata);
		}

		[Fact]
		public void StoredPropertiesAreWrittenAndReadBack()
		{
			var serializer = CreateSerializer();
			var shape = new Shape { Width = 42, Name = "box", Child = new Shape { Name = "inner" } };

			var xml = Write(serializer, shape);
			var copy = (Shape)serializer.Deserialize(XmlReader.Create(new StringReader(xml)));

			Assert.Equal(42, copy.Width);
			Assert.Equal("box", copy.Name);
			Assert.Equal("inner", copy.Child.Name);
		}

		[Fact]
		public void DefaultValueIsNotStoredAndUnknownTypeIsRefused()
		{
			var serializer = CreateSerializer();
			var xml = Write(serializer, new Shape { Name = "plain" });

			// Renaming the stored class name to one not in the metadata makes reading throw
			// SerializationException.
			Assert.DoesNotContain("Width", xml);
			Assert.Equal(10.0, ((Shape)serializer.Deserialize(XmlReader.Create(new StringReader(xml)))).Width);
			Assert.Throws<SerializationException>(() =>
				serializer.Deserialize(XmlReader.Create(new StringReader(xml.Replace("Tests.Shape", "Tests.Unknown")))));
		}

		[Fact]
		public void EmptyByteArrayKeepsTheFollowingProperties()
		{
			var serializer = CreateSerializer();
			// An empty array is followed by another stored property, which checks that reading the
			// empty element does not consume the next one.
			var xml = Write(serializer, new Record { Data = new byte[0], Next = new Record { Name = "after" } });
			var copy = (Record)serializer.Deserialize(XmlReader.Create(new StringReader(xml)));

			Assert.Empty(copy.Data);
			Assert.Equal("after", copy.Next.Name);
		}

		[Fact]
		public void CubicBezierBoundingBoxReachesTheEndPoint()
		{
			// The control points coincide with the end points, so the curve is the straight
			// segment from (0, 0) to (10, 10). Its box is 10 by 10, compared to 9 decimals.
			var box = GeometryUtilities.GetCubicBezierBoundingBox(new Vector2D(0, 0), new Vector2D(0, 0), new Vector2D(10, 10), new Vector2D(10, 10));

			Assert.Equal(10, box.Width, 9);
			Assert.Equal(10, box.Height, 9);
		}

		[Fact]
		public void UnknownChildElementIsSkippedWhole()
		{
			var serializer = CreateSerializer();
			var xml = Write(serializer, new Record { Next = new Record { Name = "after" } });
			// Inserts an unknown element with text before Next. Reading must skip it with its
			// content and still read Next.
			xml = xml.Replace("<Next ", "<Removed>old value</Removed><Next ");
			var copy = (Record)serializer.Deserialize(XmlReader.Create(new StringReader(xml)));

			Assert.Equal("after", copy.Next.Name);
		}

		[Fact]
		public void ContainerResolvesServicesAndFallsBackToParent()
		{
			var parent = new Container();
			parent.RegisterInstance(typeof(string), "from parent");
			var container = new Container(parent);
			container.RegisterFactory(typeof(List<int>), () => new List<int> { 1 });

			Assert.Equal("from parent", container.Resolve<string>());
			// A factory runs on each Resolve, giving a new list every time. A missing service
			// gives null from ResolveOptional and, from Resolve, an exception of exactly type
			// Exception, as Assert.Throws requires.
			Assert.NotSame(container.Resolve<List<int>>(), container.Resolve<List<int>>());
			Assert.Null(container.ResolveOptional<Uri>());
			Assert.Throws<Exception>(() => container.Resolve<Uri>());
		}

		[Fact]
		public void TypeDispatchPicksMostSpecificImplementationWithItsBase()
		{
			var container = new Container();
			// Registering the assembly picks up the classes marked with Describer. A key type with
			// no registered implementation makes Resolve throw.
			container.Register(typeof(CoreTests).Assembly);

			Assert.Equal("shape", container.Resolve<IDescriber>(new Shape()).Describe());
			Assert.Equal("circle of shape", container.Resolve<IDescriber>(new Circle()).Describe());
			Assert.Throws<Exception>(() => container.Resolve<IComparable>(new Shape()));
		}

		[Fact]
		public void LocalizationAnswersLoadedKeysAndEchoesMissingOnes()
		{
			var service = new LocalizationService();
			service.Load(new MemoryStream(Encoding.UTF8.GetBytes(
				"<Localization><Section ident=\"Menu\"><String ident=\"Open\">Open file</String></Section></Localization>")));

			// Keys join the section and string idents with an underscore. A missing key echoes
			// itself through the indexer, while GetString returns the given default.
			Assert.Equal("Open file", service["Menu_Open"]);
			Assert.Equal("Open file", service.GetString("Menu", "Open", "x"));
			Assert.Equal("Menu_Save", service["Menu_Save"]);
			Assert.Equal("x", service.GetString("Menu", "Save", "x"));
		}

		[Fact]
		public void ZipArchiveEntriesReadBack()
		{
			var stream = new MemoryStream();
			// The inner writer is disposed first, which finishes the entry before the archive is
			// written. The bytes are then reopened from a fresh stream.
			using (var archive = ZipFactory.Current.CreateZipArchive(stream))
			using (var writer = new StreamWriter(archive.CreateEntry("content.xml").Open()))
				writer.Write("<Root/>");

			using (var archive = ZipFactory.Current.OpenZipArchive(new MemoryStream(stream.ToArray())))
			using (var reader = new StreamReader(archive.GetEntry("content.xml").Open()))
				Assert.Equal("<Root/>", reader.ReadToEnd());
		}

		[Fact]
		public void PdfCrossReferencePointsAtEachObject()
		{
			var pdf = new PdfFile("Test");
			pdf.NewPage(new MemoryStream(new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 }), 960, 480, 96);
			pdf.AddLink(new Rectangle2D(0, 0, 10, 10), "http://localhost/");
			var output = new MemoryStream();
			pdf.WriteToStream(output);
			// ISO-8859-1 maps each byte to one character, so string indices equal byte offsets.
			var text = Encoding.GetEncoding("ISO-8859-1").GetString(output.ToArray());

			Assert.StartsWith("%PDF-1.4", text);
			Assert.EndsWith("%%EOF\n", text);
			// 960 by 480 pixels at 96 dpi is 10 by 5 inches, which is 720 by 360 points at 72
			// points per inch.
			Assert.Contains("/MediaBox [0 0 720 360 ]", text);
			var xref = text.Substring(text.IndexOf("xref\n"));
			var entries = Regex.Matches(xref, @"(\d{10}) 00000 n");
			Assert.NotEmpty(entries);
			// The i-th cross-reference entry holds the 10-digit byte offset where the header of
			// object i + 1 starts.
			for (int i = 0; i < entries.Count; i++)
			{
				int offset = int.Parse(entries[i].Groups[1].Value);
				Assert.StartsWith((i + 1) + " 0 obj", text.Substring(offset));
			}
			// The startxref number must be the offset of the xref keyword itself.
			var startxref = int.Parse(Regex.Match(text, @"startxref\n(\d+)").Groups[1].Value);
			Assert.StartsWith("xref", text.Substring(startxref));
		}
	}
}
