/*
 * Loads a Visio document into a tree of VisioElement objects, either from a zipped .vsdx package
 * or from a single XML .vdx stream. For .vsdx, document.xml becomes the root and gains two
 * children, the masters list and the pages list. Each list is built from its index file, and every
 * part in that folder is merged into the index child whose relationship target names it. All media
 * bytes are attached as a dictionary. Every XML part passes through ElementFromXml, which turns
 * attributes into properties, converts children recursively, drops deleted ones and rewrites
 * VSD-only elements into the vsdx Section/Row layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Belrelio.Compression;

namespace Belrelio.Diagrams.Visio
{
	public static class VisioFileReader
	{
		public static VisioDocument ReadVsdx(Stream documentStream)
		{
			using (var zip = ZipFactory.Current.OpenZipArchive(documentStream))
			{
				// The .xml filter is case-sensitive and keeps relationship (.rels) files out of
				// the masters and pages lists; media is taken from all entries instead.
				var xmlFiles = zip.Entries.Where(e => e.Name.EndsWith(".xml")).ToList();
				var masters = xmlFiles.Where(e => e.FullName.StartsWith("visio/masters")).ToList();
				var pages = xmlFiles.Where(e => e.FullName.StartsWith("visio/pages")).ToList();
				var media = zip.Entries.Where(e => e.FullName.StartsWith("visio/media")).ToList();

				var mastersRoot = ReadList(masters, "masters.xml", zip.Entries);
				var pagesRoot = ReadList(pages, "pages.xml", zip.Entries);
				var mediaDict = ReadMedia(media);

				// A missing document.xml still yields an element, because Read returns an empty
				// one for a null entry; masters and pages are appended after whatever children
				// document.xml produced.
				var document = Read(xmlFiles.FirstOrDefault(e => e.Name == "document.xml"), zip.Entries).CastTo<VisioDocument>();
				document.Children.Add(mastersRoot);
				document.Children.Add(pagesRoot);
				document.Media = mediaDict;

				return document;
			}
		}

		private static VisioElement ReadList(List<ZipArchiveEntry> dir, string rootName, IReadOnlyCollection<ZipArchiveEntry> entries)
		{
			// Splits the folder into its index entry, which may be absent, and the remaining parts
			// to merge into it.
			return ReadList(dir.FirstOrDefault(e => e.Name == rootName), dir.Where(e => e.Name != rootName).ToList(), entries);
		}
		private static VisioElement ReadList(ZipArchiveEntry rootEntry, List<ZipArchiveEntry> contentEntries, IReadOnlyCollection<ZipArchiveEntry> entries)
		{
			var rootElement = Read(rootEntry, entries);
			foreach (var contentEntry in contentEntries)
			{
				var subElement = Read(contentEntry, entries);
				// Only the file name of the resolved Target is compared with the part name,
				// ignoring case, so a Target ending in page1.xml matches entry PAGE1.XML; a part
				// with no matching child is read and then discarded.
				var matchingElement = rootElement.Children.FirstOrDefault(c => c.Rel != null && c.Rel.Target != null && Path.GetFileName(c.Rel.Target).ToLower() == contentEntry.Name.ToLower());
				if (matchingElement != null)
				{
					subElement.HardApplyTo(matchingElement);
				}
			}
			return rootElement;
		}

		

		private static VisioElement Read(ZipArchiveEntry entry, IReadOnlyCollection<ZipArchiveEntry> entries)
		{
			if (entry == null)
			{
				return new VisioElement();
			}
			// Relationships are loaded before the XML so Rel elements in this part can resolve
			// their Id while being converted.
			var context = ReadRels(entry, entries);
			using (var st = entry.Open())
			{
				using (var r = XmlReader.Create(st))
				{
					return ElementFromXml(XDocument.Load(r).Root, context);
				}
			}
		}
		private static VisioRelationships ReadRels(ZipArchiveEntry entry, IReadOnlyCollection<ZipArchiveEntry> entries)
		{
			// The rels file is found by file name anywhere in the archive, e.g. page1.xml looks
			// for page1.xml.rels; the first such entry is used, and none gives an empty
			// relationship set.
			var relEntry = entries.FirstOrDefault(e => e.Name == entry.Name + ".rels");
			var rel = new VisioRelationships();
			if (relEntry != null)
			{
				using (var st = relEntry.Open())
				{
					using (var r = XmlReader.Create(st))
					{
						// Null relationships keep Rel elements inside the rels file itself from
						// being resolved.
						rel = ElementFromXml(XDocument.Load(r).Root, null).CastTo<VisioRelationships>();
					}
				}
			}
			return rel;
		}
		private static VisioMedia ReadMedia(List<ZipArchiveEntry> mediaDir)
		{
			var media = new VisioMedia();
			foreach (var entry in mediaDir)
			{
				using (var st = entry.Open())
				{
					using (var memoryStream = new MemoryStream())
					{
						st.CopyTo(memoryStream);
						var bytes = memoryStream.ToArray();
						// Keys are full archive paths, so same-named files in different folders
						// stay separate.
						media[entry.FullName] = bytes;
					}
				}
			}
			return media;
		}

		private static int GetNumber(string s)
		{
			// Concatenates every digit anywhere in the string, e.g. "page12.xml" gives 12 and
			// "a1b2" also gives 12.
			return int.Parse(new string(s.ToCharArray().Where(char.IsDigit).ToArray()));
		}

		public static VisioDocument ReadVdx(Stream documentStream)
		{
			using (var r = XmlReader.Create(documentStream))
			{
				// One pass with no relationships or media, so Rel elements here get no Target.
				return ElementFromXml(XDocument.Load(r).Root, null).CastTo<VisioDocument>();
			}
		}

		private static VisioElement ElementFromXml(XElement xElement, VisioRelationships rels)
		{
			var current = CreateVisioElement(xElement.Name.LocalName);
			// XElement.Value concatenates the text of all descendants, not only this element's own
			// text.
			current.Value = xElement.Value;
			foreach (var attribute in xElement.Attributes())
			{
				current.Properties.Add(new VisioProperty(attribute.Name.LocalName, attribute.Value));
			}
			foreach (var child in xElement.Elements())
			{
				var el = ElementFromXml(child, rels);
				// VSD-only wrapper children are merged into the parent with SoftApplyTo rather
				// than kept; any other child with Del="1" is dropped.
				if (IsVsdObsolete(el))
				{
					el.SoftApplyTo(current);
				}
				else if(el.Properties.Get("Del")!="1")
				{
					current.Children.Add(el);
				}
			}
			// The Target added here is what ReadList matches against part names.
			if (current.ElementName == "Rel" && rels != null)
			{
				var rel = current.CastTo<VisioRel>();
				rel.Properties.Add(new VisioProperty("Target", rels.Resolve(rel.Id)));
				current = rel;
			}
			// Children were converted first, so nested elements are already rewritten when the
			// parent is.
			return VsdSupport(current);
		}

		private static bool IsVsdObsolete(VisioElement element)
		{
			var obsolete = new[] { "XForm", "Fill", "Prop", "Line", "XForm1D", "PageProps", "Layout" };
			return obsolete.Contains(element.ElementName);
		}
		private static VisioElement VsdSupport(VisioElement element)
		{
			//проверка на vsd элементы которых нет в vsdx и наоборот
			var geomConvDict = new Dictionary<string, string>
			{
				{"Geom", "Geometry"}
			};
			// Geom becomes a Section named Geometry holding the element's contents.
			if (geomConvDict.ContainsKey(element.ElementName))
			{
				var section = new VisioElement { ElementName = "Section" };
				element.HardApplyTo(section);
				section.Properties.Add(new VisioProperty("N", geomConvDict[element.ElementName]));
				return section;
			}
			if (element.ElementName == "Connection")
			{
				// Connection becomes one Row inside a new Section named Connection.
				var section = new VisioElement { ElementName = "Section", Properties = { new VisioProperty("N", "Connection") } };
				var row = new VisioElement { ElementName = "Row" };
				element.HardApplyTo(row);
				section.Children.Add(row);
				return section;
			}
			string[] geomNames = { "RelMoveTo", "RelLineTo", "MoveTo", "LineTo", "ArcTo", "EllipticalArcTo", "NURBSTo", "Ellipse" };
			// Each segment name becomes a VisioRow whose T property keeps the original name.
			if (geomNames.Contains(element.ElementName))
			{
				var row = new VisioRow();
				element.HardApplyTo(row);
				row.Properties.Add(new VisioProperty("T", element.ElementName));
				return row;
			}

			return element;
		}
		private static VisioElement CreateVisioElement(string name)
		{
			if (name == "Cell")
			{
				return new VisioCell();
			}
			return new VisioElement { ElementName = name };
		}
	}
}
