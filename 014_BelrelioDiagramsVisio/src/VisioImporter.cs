/*
 * Builds a Document from a Visio package read from a .vsdx or .vdx stream, producing one Page per
 * Visio page. For each page it creates a VisioPageConverter and adds every top-level shape,
 * recursing into groups. Leaf shapes become either Connection elements (when NameU holds the
 * connector name) or VisioBlock elements carrying a rendered SVG image. Every created element is
 * recorded in shapeMap under its Visio shape Id. Only after all shapes of a page exist are the
 * page's Connects applied, because they look elements up in that map. The instance keeps the
 * current document, converter and map as fields, so one import overwrites the state of the
 * previous one.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Belrelio.Diagrams.Visio
{
    public class VisioImporter
    {
        /// <summary>
        /// Passed into every SvgDrawingContext so text in the rendered shape SVG can be measured.
        /// </summary>
        private ITextMeasure textMeasure;
        /// <summary>
        /// Set by ImportVsdx or ImportVdx before ImportVisioDocument runs; every helper reads
        /// shapes, masters, styles and media from it.
        /// </summary>
        private VisioDocument visioDocument;
        /// <summary>
        /// Replaced for each page in ImportPage; AddBlock and AddConnection use the converter of
        /// the page currently being imported.
        /// </summary>
        private VisioPageConverter visioConverter;
        private const string ConnectionNameU = "Dynamic connector";
        /// <summary>
        /// Visio shape Id to the created element; filled by SaveShape, read by LoadShape in
        /// ApplyConnect, and cleared at the start of each page so ids from an earlier page never
        /// resolve.
        /// </summary>
        private readonly Dictionary<int, IDrawingElement> shapeMap = new Dictionary<int, IDrawingElement>();
        public VisioImporter(ITextMeasure textMeasure)
        {
            this.textMeasure = textMeasure;
        }
        public Document ImportVsdx(Stream stream)
        {
            this.visioDocument = VisioFileReader.ReadVsdx(stream);
            this.visioDocument.Refresh();
            return ImportVisioDocument();
        }
        public Document ImportVdx(Stream stream)
        {
            this.visioDocument = VisioFileReader.ReadVdx(stream);
            this.visioDocument.Refresh();
            return ImportVisioDocument();
        }
        Document ImportVisioDocument()
        {
            var document = new Document();
            document.DocumentType = new VisioDocumentType();
            foreach (var visioPage in visioDocument.Pages)
            {
                document.Pages.Add(ImportPage(visioPage));
            }
            return document;
        }
        private Page ImportPage(VisioPage visioPage)
        {
            Page page = new Page
            {
                Name = visioPage.Name ?? visioPage.NameU ?? "Page"
            };
            visioConverter = new VisioPageConverter(visioDocument, page, visioPage);
            visioConverter.ApplyActualPaperSizeToPage(page, visioPage);
            // Must run before shapes are added, or connects could bind to elements of the previous
            // page.
            ClearShapeMap();
            foreach (var shape in visioPage.Shapes)
            {
                AddMainShape(page, shape);
            }
            // Connects run last because both of their ends must already be in shapeMap.
            foreach (var connect in visioPage.Connects)
            {
                ApplyConnect(connect);
            }
            return page;
        }
        private void AddMainShape(Page page, VisioShape shape)
        {
            // A shape with sub-shapes becomes a Group; top-level shapes start with an empty
            // offset.
            if (shape.SubShapes.Any())
            {
                AddGroup(page, shape, Vector2D.Empty);
            }
            else
            {
                AddShape(page, shape, Vector2D.Empty);
            }
        }
        private IDrawingElement AddGroup(Page page, VisioShape shape, Vector2D offset)
        {
            visioDocument.ApplyMasterToShape(shape, null);
            var group = new Group();
            // The offset accumulates Pin minus LocPin of every enclosing group. For example, a
            // group with Pin (5,5) and LocPin (2,2) shifts its children by (3,3), and a nested
            // group adds its own difference on top.
            offset = offset + (shape.Pin - shape.LocPin);
            var list = new List<IDrawingElement>();
            // Only the first sub-shape with a given Id is imported. Because the set holds int?, a
            // second sub-shape with a null Id is skipped as well.
            HashSet<int?> addShapes = new HashSet<int?>();
            foreach (var subShape in shape.SubShapes)
            {
                var id=subShape.Id;
                if (addShapes.Contains(id))
                    continue;
                addShapes.Add(id);
                if (subShape.SubShapes != null && subShape.SubShapes.Any())
                {
                    list.Add(AddGroup(page, subShape, offset));
                }
                else
                {
                    // The parent is passed so the master is applied to the child relative to its
                    // group.
                    list.Add(AddShape(page, subShape, offset, shape));
                }
            }
            GroupUtilities.Group(page, list, group);
            // The group is saved under its own Id after its children, so a connect targeting the
            // group Id finds the Group; ApplyConnect then descends into it.
            SaveShape(shape, group);
            return group;
        }
        private IDrawingElement AddShape(Page page, VisioShape shape, Vector2D offset, VisioShape parentShape = null)
        {
            // Master, then styles, are applied before classification and conversion read the
            // shape's NameU, size and formatting.
            visioDocument.ApplyMasterToShape(shape, parentShape);
            visioDocument.ApplyStylesTo(shape);
            IDrawingElement result = IsConnection(shape) ? AddConnection(page, shape, offset) : AddBlock(page, shape, offset);
            SaveShape(shape, result);
            return result;
        }
        private IDrawingElement AddBlock(Page page, VisioShape shape, Vector2D offset)
        {
            var block = new VisioBlock()
            {
                SvgContent = ConvertShapeToSvg(shape, visioDocument, visioConverter, visioDocument.Media)
            };
            block.ApplyProperties(shape, visioDocument, visioConverter, offset);
            page.Elements.Add(block);
            return block;
        }

        private string ConvertShapeToSvg(VisioShape shape, VisioDocument document, IVisioConverter converter, VisioMedia media)
        {
            using (StringWriter stringWriter = new StringWriter())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter))
                {
                    xmlWriter.WriteStartDocument();
                    xmlWriter.WriteStartElement("svg", "http://www.w3.org/2000/svg");
                    xmlWriter.WriteAttributeString("version", "1.1");
                    xmlWriter.WriteAttributeString("baseProfile", "full");
                    xmlWriter.WriteAttributeString("xmlns", "xlink", null, "http://www.w3.org/1999/xlink");
                    xmlWriter.WriteAttributeString("xmlns", "ev", null, "http://www.w3.org/2001/xml-events");
                    // Width and height come from the shape size after conversion.
                    var svgSize = converter.ConvertVector(shape.Size);
                    xmlWriter.WriteAttributeString("width", SvgDrawingContext.GetFormatDouble(svgSize.X));
                    xmlWriter.WriteAttributeString("height", SvgDrawingContext.GetFormatDouble(svgSize.Y));
                    // Style output is turned off, and images are written inline as base64.
                    var context = new SvgDrawingContext(xmlWriter, new ImageAnalyzerProvider(), textMeasure, null, new DefaultHyperlinkFormatter(), InpaceImageMode.EmbededBase64) { ShowStyle = false };

                    ConvertShapeToSvg(context, shape, document, converter, media);
                    xmlWriter.WriteEndElement();
                    xmlWriter.WriteEndDocument();
                }
                return stringWriter.ToString();
            }
        }

        private void ConvertShapeToSvg(SvgDrawingContext context, VisioShape shape, VisioDocument document, IVisioConverter converter, VisioMedia media)
        {
            // With no fill from the converter, white is used; a transparent fill becomes null so
            // no fill is painted.
            FillPattern fill = converter.GetFill(shape) ?? FillPattern.White;
            if (FillPattern.IsFillTransparent(fill))
            {
                fill = null;
            }
            Pen pen = shape.GetPen(document, converter) ?? Pen.DefaultBlackPen;


            // Geometry and images are drawn only when both Width and Height are present; otherwise
            // the SVG has just the root element.
            if (shape.Width.HasValue)
            {
                if (shape.Height.HasValue)
                {
                    // Hidden geometries are skipped, and those for which the builder returns null
                    // are dropped.
                    var geoms = shape.Geometries.Where(geometry => !geometry.NoShow).Select(geometry => VisioGeometryBuilder.GetGeometry(geometry, converter, shape.Width.Value, shape.Height.Value)).Where(geometry => geometry != null).Cast<DrawingGeometry>().ToList();
                    // One geometry is drawn directly, several are drawn as one group with a shared
                    // fill and pen, and zero draws nothing.
                    if (geoms.Count == 1)
                    {
                        context.DrawGeometry(geoms[0], fill, pen);
                    }
                    if (geoms.Count > 1)
                    {
                        DrawingGeometryGroup group = new DrawingGeometryGroup();
                        group.SubGeometrys.AddRange(geoms);
                        context.DrawGeometry(group, fill, pen);
                    }

                    // Foreign shapes draw their image on top of any geometry.
                    if (shape.Type == "Foreign" && shape.ForeignData != null)
                    {
                        DrawImage(context, shape, converter, media);
                    }
                }
            }
        }

        private void DrawImage(SvgDrawingContext context, VisioShape shape, IVisioConverter converter, VisioMedia media)
        {
            var foreignData = shape.ForeignData;
            // Only bitmaps are handled; the type comparison ignores case.
            if (foreignData.ForeignType.ToLower() == "bitmap")
            {
                byte[] imageData = null;
                if (foreignData.Rel != null && foreignData.Rel.Target != null)
                {
                    // Media is matched by file name only; when nothing matches, a text note is
                    // drawn at the origin instead.
                    imageData = media.Resolve(foreignData.Rel.Target);
                    if (imageData == null)
                    {
                        context.DrawText("Image not found: " + foreignData.Rel.Target, Vector2D.Empty, Drawing.TextAlign.Left, Vector2D.Empty, new Font("Arial", 12, false, false), FillPattern.Black, FillPattern.Transparent);
                    }
                }
                else if (foreignData.Value != null && foreignData.Value.Length > 20)
                {
                    // Inline data is used only when no relation target exists and the value is
                    // longer than 20 characters; invalid base64 makes FromBase64String throw.
                    imageData = Convert.FromBase64String(foreignData.Value.Trim());
                }
                if (imageData != null)
                {
                    // The image is placed at the origin and sized to the converted shape size
                    // using the shape's resize mode.
                    context.DrawImage(new ImageData(imageData), Vector2D.Empty, converter.ConvertVector(shape.Size),VisioUtils.ConvertScaleMode(shape.ResizeMode));
                }
            }
        }

        private IDrawingElement AddConnection(Page page, VisioShape shape, Vector2D offset)
        {
            // Defaults are set first; each VisioUtils call then overrides properties from the
            // shape, with geometry applied first and route style last.
            var connection = CreateDefaultConnection();
            VisioUtils.ApplyStartEnd(connection, shape, visioConverter, offset);
            VisioUtils.ApplyStartEndCaps(connection, shape);
            VisioUtils.ApplyPen(connection, shape, visioDocument, visioConverter);
            VisioUtils.ApplyTextStyle(connection, shape, visioDocument, visioConverter);
            VisioUtils.ApplyText(connection, shape);
            VisioUtils.ApplyShapeRouteStyle(connection, shape, visioDocument, visioConverter, offset);
            page.Elements.Add(connection);
            return connection;
        }
        private void ApplyConnect(VisioConnect connect)
        {
            // Any missing end or part leaves the connect unapplied.
            if (connect == null || connect.FromSheet == null || connect.ToSheet == null || connect.FromPart == null || connect.ToPart == null)
            {
                return;
            }
            // The as-cast yields null for an element that is not connectable, which aborts below.
            var element1 = LoadShape(connect.FromSheet) as IConnectable;
            var element2 = LoadShape(connect.ToSheet) as IConnectable;
            // A Group target is replaced by its first element, repeatedly, until a non-group is
            // reached.
            while (element2 is Group)
            {
                var elements = ((Group)element2).Elements;
                if (elements.Count > 0)
                    element2 = elements[0] as IConnectable;
            }
            if (element1 == null || element2 == null)
            {
                return;
            }
            var port1 = GetFromPort(element1, connect.FromPart);
            var port2 = GetToPort(element2, connect.ToPart);
            if (port1 != null && port2 != null)
            {
                // Both ports are required, and the to-side port is passed first.
                ConnectionHelper.Connect(port2, port1);
            }
        }

        private static ConnectionPort GetFromPort(IConnectable element, int? part)
        {
            if (element is ConnectionBase)
            {
                var connection = element as ConnectionBase;
                // On a connection, parts 7–9 select its start port and parts 10–12 select its end
                // port; other parts fall through.
                if (part == 7 || part == 8 || part == 9)
                {
                    return connection.StartPort;
                }
                if (part == 10 || part == 11 || part == 12)
                {
                    return connection.EndPort;
                }
            }
            if (element is RectangleBase)
            {
                var rect = element as RectangleBase;
                // The fixed part mapping applies only to rectangles with at least five known
                // ports; other values fall through to the generic rules.
                if (rect.GetKnownPorts().Count() >= 5)
                {
                    switch (part)
                    {
                        case 1:
                            return rect.LeftPort;
                        case 2:
                        case 5:
                            return rect.FigurePort;
                        case 3:
                            return rect.RightPort;
                        case 4:
                            return rect.BottomPort;
                        case 6:
                            return rect.TopPort;
                    }
                }
            }
            // Parts of 100 or more index the element's known ports, as handled by GetCustomPort.
            if (part >= 100)
            {
                return GetCustomPort(element, part.Value);
            }
            // Falls back to the first known port, or null if the element has none.
            return GetAnyPort(element);
        }
        private static ConnectionPort GetToPort(IConnectable element, int? part)
        {
            // Part 3 prefers a FigurePort; if there is none, the generic rules apply.
            if (part == 3)
            {
                var port = FindFigurePort(element);
                if (port != null)
                {
                    return port;
                }
            }
            if (part >= 100)
            {
                return GetCustomPort(element, part.Value);
            }
            return GetAnyPort(element);
        }
        private static ConnectionPort GetCustomPort(IConnectable element, int part)
        {
            var ports = element.GetKnownPorts().ToList();
            // Part 102, for example, becomes index 2, the third known port; an out-of-range index
            // falls back to the first port.
            part = part - 100;
            if (part >= 0 && part < ports.Count)
            {
                return ports[part];
            }
            return GetAnyPort(element);
        }
        private static ConnectionPort GetAnyPort(IConnectable element)
        {
            return element.GetKnownPorts().FirstOrDefault();
        }
        private static FigurePort FindFigurePort(IConnectable element)
        {
            return element.GetKnownPorts().OfType<FigurePort>().FirstOrDefault();
        }
        void ClearShapeMap()
        {
            this.shapeMap.Clear();
        }
        void SaveShape(VisioShape shape, IDrawingElement element)
        {
            // Shapes without an Id are never recorded, so no connect can reach them; a repeated Id
            // overwrites the earlier element.
            if (shape.Id != null)
                this.shapeMap[shape.Id.Value] = element;
        }
        IDrawingElement LoadShape(int? id)
        {
            if (id == null)
                return null;
            if (!this.shapeMap.ContainsKey(id.Value))
                return null;
            return this.shapeMap[id.Value];
        }

        static bool IsConnection(VisioShape shape)
        {
            // The match is case-sensitive and accepts the connector name anywhere in NameU.
            return shape.NameU != null && shape.NameU.Contains(ConnectionNameU);
        }
        static Connection CreateDefaultConnection()
        {
            var connection = new Connection
            {
                Stroke = new SolidFill(Color.Black)
            };
            connection.TextFill = new SolidFill(Color.Black);
            connection.TextBackground = new SolidFill(Color.White);
            connection.EndCap = LineCap.Arrow4;
            // Converts 10 points into the default unit.
            connection.FontSize = MeasureUnit.Point.ConvertTo(MeasureUnit.DefaultUnit, 10);
            return connection;
        }
    }
}
