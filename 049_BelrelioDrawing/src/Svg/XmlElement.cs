/*
 * In-memory XML node used both to read and to write markup. It holds a tag, a namespace, an
 * attribute dictionary, child nodes, a text value and an id. Read takes the attributes, then
 * recursively reads child nodes from an XmlReader until this element's end tag. Write emits the
 * same structure to an XmlWriter: the id first, then the attributes, then the children, and the
 * text last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Belrelio.Drawing.Svg
{
    public class XmlElement
    {
        public XmlElement(string tag)
        {
            Tag = tag;
        }

        public string Xmlns { get; set; }

        public List<XmlElement> Childs { get; set; } = new List<XmlElement>();

        public Dictionary<string, string> Attributes { get; set; } = new Dictionary<string, string>();

        public string Tag { get; private set; }

        public string? Val { get; set; }

        public string? Id { get; set; }

        /// <summary>
        /// Expects the reader to be on this element's start tag. When isNoChild is true, as for an
        /// empty element, no child reading happens.
        /// </summary>
        public void Read(XmlReader reader, bool isNoChild)
        {
            ReadAttributes(reader);
            ReadInternal(reader, isNoChild);
        }

        /// <summary>
        /// Добавить атрибут
        /// </summary>
        /// <param name="name"></param>
        /// <param name="val"></param>
        protected virtual void ParseAttribute(string name, string val)
        {
            // The id goes to Id rather than Attributes, so Write emits it exactly once, before the
            // other attributes. Subclasses can override this method to capture further attributes.
            if (name == "id")
            {
                Id = val;
                return;
            }
            Attributes[name] = val;
        }

        public void Write(XmlWriter writer)
        {
            writer.WriteStartElement(Tag, Xmlns);
            if (!string.IsNullOrEmpty(Id))
                WriteAttr(writer, "id", Id);
            foreach (var key in Attributes.Keys)
                WriteAttr(writer, key, Attributes[key]);
            foreach(var child in Childs)
            {
                child.Write(writer);
            }
            // Text is written after all children, so mixed content comes back with its text at the
            // end.
            if (!string.IsNullOrEmpty(Val))
            {
                writer.WriteValue(Val);
            }
            writer.WriteEndElement();
        }

        private void WriteAttr(XmlWriter writer, string name, string value)
        {
            // A name such as "xlink:href" is written with prefix xlink and local name href. The
            // namespace is null, so the writer resolves the prefix from declarations in scope.
            if (name.Contains(":"))
            {
                var names = name.Split(':');
                writer.WriteAttributeString(names[0], names[1], null, value);
            }
            else
                writer.WriteAttributeString(name, value);
        }

        protected virtual void ReadInternal(XmlReader reader, bool isNoChild)
        {
            while (!isNoChild && reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        // The child's tag is the qualified name as read. IsEmptyElement is
                        // evaluated while the reader is still on the start tag, before
                        // ReadAttributes moves it onto the attributes.
                        var child = new XmlElement(reader.Name);
                        Childs.Add(child);
                        child.Read(reader, reader.IsEmptyElement);
                        break;
                    case XmlNodeType.EndElement:
                        // Ends the loop for this element. End tags of nested elements are consumed
                        // by their own Read calls.
                        isNoChild = true;
                        break;
                    case XmlNodeType.Text:
                        // Only the last text node is kept. When child elements split the text,
                        // only the final piece remains.
                        Val = reader.Value;
                        break;
                }
            }
        }

        private void ReadAttributes(XmlReader reader)
        {
            while (reader.MoveToNextAttribute())
            {
                ParseAttribute(reader.Name, reader.Value);
            }
        }

        public override string ToString()
        {
            return Tag;
        }
    }
}
