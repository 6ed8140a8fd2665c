/*
 * Renders a drawing as an SVG document by building an XML element tree through the
 * XmlDrawingContext base and writing it to a stream or text writer. The static Render methods size
 * the viewBox from the page bounds, paint the background, shift content by the bounds' top-left
 * and let a projector issue the drawing calls. Shapes, text and images become SVG elements, while
 * gradients, patterns and masks are collected in a defs element that is inserted ahead of the
 * other children when the document ends. Every StartXmlElement pushes the current Style and works
 * on a clone, and every EndXmlElement pops it, so calls must stay paired and nested; style output
 * is compared against the parent style on that stack. StartElement and EndElement bracket each
 * drawing element, giving its first XML element an id and wrapping it in a hyperlink when it has
 * one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace Belrelio.Drawing.Svg
{
    public class SvgDrawingContext : XmlDrawingContext
    {
        /// <summary>
        /// The output is one svg element whose viewBox has the size of the bounds of all sheets.
        /// Example: bounds with top-left (-10, -20) and size 100×200 give a 100×200 viewBox and a
        /// group translating by (10, 20), so the point (-10, -20) lands at the origin. The
        /// background rectangle is drawn before that group opens, so it is not shifted.
        /// </summary>
        public static void RenderSvg(IRootDrawingElement element, Stream stream, IDrawingProcessor processor,
            ITextMeasure textMeasure, IProjector projector, TextDrawingMode textMode = TextDrawingMode.Default)
        {
            var page = element as IPage;
            var context = new SvgDrawingContext(textMeasure, textMode);
            var pageSize = PageUtilities.GetPageMetrics(page, processor).AllSheetsBounds;
            context.BeginDocument(pageSize.Size);
            if (!page.BackgroundColor.IsTransparent)
            {
                context.DrawRectangle(Vector2D.Empty, pageSize.Size, 0, new SolidFill(page.BackgroundColor), null);
            }
            // Shifts all projected content so the bounds' top-left maps to the origin of the
            // viewBox.
            context.StartTransform(AffineTransform.CreateTranslateTransform(-pageSize.TopLeft));
            projector.Draw(element, context);
            // EndDocument must come before Write, because it is what adds the collected defs to
            // the tree.
            context.EndDocument();
            context.Write(stream);
        }

        /// <summary>
        /// Same flow as RenderSvg, except that the processor also serves as the text measure and
        /// the projector draws through a TextToCurvesDrawingContext wrapping the SVG context. The
        /// background and the page translation still go to the SVG context directly; only the
        /// projector's calls pass through the wrapper.
        /// </summary>
        public static void RenderSvgWithTextAsCurves(IRootDrawingElement element, Stream stream, IDrawingProcessor processor,
            IProjector projector, TextDrawingMode textMode = TextDrawingMode.Default)
        {
            var originalcontext = new SvgDrawingContext(processor, textMode);
            var page = element as IPage;
            var pageSize = PageUtilities.GetPageMetrics(page, processor).AllSheetsBounds;
            originalcontext.BeginDocument(pageSize.Size);
            var context = new TextToCurvesDrawingContext(originalcontext, processor);
            if (!page.BackgroundColor.IsTransparent)
            {
                originalcontext.DrawRectangle(Vector2D.Empty, pageSize.Size, 0, new SolidFill(page.BackgroundColor), null);
            }

            originalcontext.StartTransform(AffineTransform.CreateTranslateTransform(-pageSize.TopLeft));

            projector.Draw(element, context);
            originalcontext.EndDocument();
            originalcontext.Write(stream);
        }

        private ITextMeasure textMeasure;
        private TextDrawingMode textMode;
        /// <summary>
        /// Collects the gradient, pattern and mask definitions created while drawing; InsertDefs
        /// places it in the tree.
        /// </summary>
        private XmlElement defs = new XmlElement("defs");

        /// <summary>
        /// The transform of the innermost open StartTransform group, not a product of nested ones;
        /// SVG composes nested g transforms itself.
        /// </summary>
        public AffineTransform Transform { get; set; } = AffineTransform.CreateIdentity();


        /// <summary>
        /// Outer transforms saved by StartTransform and restored by EndTransform.
        /// </summary>
        private Stack<AffineTransform> transforms = new Stack<AffineTransform>();

        /// <summary>
        /// Style of the XML element being written; each open element gets its own clone, so changes
        /// stay local to it.
        /// </summary>
        public SvgStyle Style { get; private set; } = new SvgStyle();

        /// <summary>
        /// Parent styles, one per open XML element. The top is what WriteStyle compares against,
        /// and EndXmlElement pops it back into Style.
        /// </summary>
        private Stack<SvgStyle> styles = new Stack<SvgStyle>();

        /// <summary>
        /// When false, BeginDocument omits the width and height attributes and writes only the
        /// viewBox.
        /// </summary>
        public bool IncludeSize { get; set; } = true;
        /// <summary>
        /// Set once the current drawing element's first XML element has been given its id;
        /// StartElement resets it.
        /// </summary>
        private bool isNamed;

        public SvgDrawingContext(ITextMeasure textMeasure, TextDrawingMode textMode = TextDrawingMode.Default) : base("http://www.w3.org/2000/svg", textMode)
        {
            this.textMode = textMode;
            this.textMeasure = textMeasure;
        }


        /// <summary>
        /// Adds defs only when it has children, so a document without gradients, patterns or masks
        /// gets no empty defs element. Inserting at index 0 puts it ahead of the elements that
        /// reference it.
        /// </summary>
        public void InsertDefs()
        {
            if (defs.Childs.Count > 0)
            {
                Element.Childs.Insert(0, defs);
            }
        }

        /// <summary>
        /// Opens the root svg element. WriteStyle(true) writes every stroke, fill and font property
        /// here, giving descendants a full base style so that their own style only needs to list
        /// differences.
        /// </summary>
        public void BeginDocument(Vector2D viewBoxSize)
        {
            StartXmlElement("svg");
            WriteString("version", "1.1");
            WriteString("viewBox", "0 0 " + XmlWriterHelper.DoubleToString(viewBoxSize.X) + " " + XmlWriterHelper.DoubleToString(viewBoxSize.Y));
            if (IncludeSize)
            {
                WriteDouble("width", viewBoxSize.X, 0);
                WriteDouble("height", viewBoxSize.Y, 0);
            }
            WriteStyle(true);
            // Declares the xlink prefix used by the xlink:href attributes of hyperlinks, images
            // and bitmap patterns.
            WriteString("xmlns:xlink", "http://www.w3.org/1999/xlink");
        }

        /// <summary>
        /// Defs are inserted only after closing, so definitions created anywhere in the drawing are
        /// included.
        /// </summary>
        public void EndDocument()
        {
            EndXmlElement();
            InsertDefs();
        }

        public void Write(Stream stream)
        {
            XmlWriterHelper.WriteImage(stream, Element);
        }

        /// <summary>
        /// Writes the same tree as indented XML. Disposing the XmlWriter flushes it, and the
        /// TextWriter stays open because CloseOutput keeps its default of false.
        /// </summary>
        public void Write(TextWriter writer)
        {
            var settings = new System.Xml.XmlWriterSettings()
            {
                Indent = true,
                NewLineOnAttributes = false
            };
            using (var xmlWriter = System.Xml.XmlWriter.Create(writer, settings))
            {
                Element.Write(xmlWriter);
            }
        }

        /// <summary>
        /// The base call comes first so that Element refers to the new element when it is given an
        /// id.
        /// </summary>
        public override void StartXmlElement(string tag)
        {
            base.StartXmlElement(tag);
            if (!isNamed)
            {
                // Only the first XML element after StartElement gets the id; nested elements
                // written for the same drawing element stay unnamed.
                var name = GetName();
                if(name != "")
                {
                    Element.Id = name;
                }
                isNamed = true;
            }
            // Push before clone: the stack then holds the parent style, both for comparing in
            // WriteStyle and for EndXmlElement to restore.
            styles.Push(Style);
            Style = Style.Clone();
        }

        /// <summary>
        /// SVG ellipses are centred, so the box is converted: location (10, 20) and size (40, 30)
        /// give cx 30, cy 35, rx 20 and ry 15.
        /// </summary>
        public override void DrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen)
        {
            StartXmlElement("ellipse");
            WriteDouble("cx", location.X + size.X / 2, 0);
            WriteDouble("cy", location.Y + size.Y / 2, 0);
            WriteDouble("rx", size.X / 2, 0);
            WriteDouble("ry", size.Y / 2, 0);
            var bounds = new Rectangle2D(location, size);
            // The box is passed on so that fills which depend on bounds, such as bitmap patterns,
            // are placed on the shape.
            SetFill(fill, bounds);
            SetPen(pen, bounds);
            EndXmlElement();
        }

        public override void DrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen)
        {
            StartXmlElement("line");
            WriteDouble("x1", startPoint.X, 0);
            WriteDouble("y1", startPoint.Y, 0);
            WriteDouble("x2", endPoint.X, 0);
            WriteDouble("y2", endPoint.Y, 0);
            // The bounds may have a negative size: start (10, 10) and end (0, 5) give a size of
            // (-10, -5).
            SetPen(pen, new Rectangle2D(startPoint, endPoint - startPoint));
            EndXmlElement();
        }

        /// <summary>
        /// rx is written only for a non-zero radius; with no ry attribute, SVG uses rx for both
        /// corner radii.
        /// </summary>
        public override void DrawRectangle(Vector2D location, Vector2D size, double radius, FillPattern fill, Pen pen)
        {
            StartXmlElement("rect");
            WriteDouble("x", location.X, 0);
            WriteDouble("y", location.Y, 0);
            WriteDouble("width", size.X, 0);
            WriteDouble("height", size.Y, 0);
            if(radius != 0)
            {
                WriteDouble("rx", radius, 0);
            }
            var bounds = new Rectangle2D(location, size);
            SetFill(fill, bounds);
            SetPen(pen, bounds);
            EndXmlElement();
        }

        /// <summary>
        /// Splits the text into lines to the width of the bounds, places the block of lines by the
        /// vertical and horizontal alignment and writes one "text" element per line with the font
        /// and fill. The text format is not written.
        /// </summary>
        public override void DrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, TextFormat? textFormat = null)
        {
            // Empty text produces no element at all.
            if (text == "")
            {
                return;
            }
            bounds = bounds.GetPositiveRectangle();
            // Lines are broken to the box width, and the size of the resulting block drives the
            // vertical placement below.
            var lines = textMeasure.SplitTextWithTransfers(bounds.Width, text, font);
            var textSize = textMeasure.GetLinesSize(lines, font);
            // Top alignment is the default: any VAlign other than Middle and Bottom keeps the
            // box's top. Example: for a box from 20 to 120 and a block 30 high, Middle gives top
            // 55 and Bottom gives 90.
            var top = bounds.Top;
            switch (vAlign)
            {
                case VAlign.Middle:
                    top = bounds.CenterY - textSize.Y / 2;
                    break;
                case VAlign.Bottom:
                    top = bounds.Bottom - textSize.Y;
                    break;
            }
            // Horizontal placement relies on SVG text-anchor instead of measuring each line: x is
            // the left edge, centre or right edge, and the anchor tells the viewer which end of
            // the line sits there.
            var x = bounds.Left;
            var anchor = "start";
            switch (textAlign)
            {
                case TextAlign.Center:
                    x = bounds.CenterX;
                    anchor = "middle";
                    break;
                case TextAlign.Right:
                    x = bounds.Right;
                    anchor = "end";
                    break;
            }
            // The lines share the block height evenly.
            var lineHeight = textSize.Y / lines.Length;
            // Example: a block 30 high over 3 lines gives lineHeight 10, so with top 55 the
            // baselines are at 63.5, 73.5 and 83.5.
            for (int i = 0; i < lines.Length; i++)
            {
                StartXmlElement("text");
                WriteDouble("x", x, 0);
                // The baseline lies 0.85 of the line height below the line's top.
                WriteDouble("y", top + (i + 0.85) * lineHeight, 0);
                WriteString("text-anchor", anchor);
                SetFont(font);
                // The whole box, not the single line, is passed as the fill bounds, so one fill is
                // sized to the full block.
                SetFill(textFill, bounds);
                // Val becomes the text content of the element.
                Element.Val = lines[i];
                EndXmlElement();
            }
        }

        /// <summary>
        /// Builds a box of the measured text size with its corner at the position and draws it
        /// top-aligned through the box overload.
        /// </summary>
        public override void DrawText(string text, Vector2D position, TextAlign textAlign, Font font, FillPattern fill, TextFormat? textFormat = null)
        {
            var size = MeasureText(text, font);
            DrawText(text, new Rectangle2D(position, size), VAlign.Top, textAlign, font, fill);
        }

        /// <summary>
        /// Hands the geometry to a builder that writes each geometry kind as SVG elements on this
        /// context.
        /// </summary>
        public override void DrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen)
        {
            SvgGeometryBuilder.BuildGeometry(this, fill, pen, geometry);
        }

        /// <summary>
        /// Each transform opens a g element with its own matrix. EndTransform must close it, which
        /// restores the previous Transform and Style in stack order.
        /// </summary>
        public override void StartTransform(AffineTransform transform)
        {
            StartXmlElement("g");
            transforms.Push(Transform);
            Transform = transform;
            WriteTransform();
        }

        public void WriteTransform(string name = "transform")
        {
            WriteString(name, TransformToString(Transform));
        }

        /// <summary>
        /// SVG matrix(a,b,c,d,e,f) maps (x, y) to (a·x + c·y + e, b·x + d·y + f), so M00, M10, M01
        /// and M11 form the linear part read column by column, and M02 and M12 become the x and y
        /// offsets. Example: M00 1, M10 0, M01 0, M11 1, M02 10 and M12 20 give
        /// matrix(1,0,0,1,10,20), a shift by (10, 20).
        /// </summary>
        private string TransformToString(AffineTransform transform)
        {
            return $"matrix({XmlWriterHelper.DoubleToString(transform.M00)}," +
                                    $"{XmlWriterHelper.DoubleToString(transform.M10)}," +
                                    $"{XmlWriterHelper.DoubleToString(transform.M01)}," +
                                    $"{XmlWriterHelper.DoubleToString(transform.M11)}," +
                                    $"{XmlWriterHelper.DoubleToString(transform.M02)}," +
                                    $"{XmlWriterHelper.DoubleToString(transform.M12)})";
        }

        /// <summary>
        /// Transform is restored before the g closes, and closing it also pops Style.
        /// </summary>
        public override void EndTransform()
        {
            Transform = transforms.Pop();
            EndXmlElement();
        }

        /// <summary>
        /// Number of repeats seen for each non-empty drawing-element name, used to suffix later
        /// uses: the names "Box", "Box", "Box" give the ids "Box", "Box1" and "Box2".
        /// </summary>
        private Dictionary<string, int> lastIndex = new Dictionary<string, int>();

        /// <summary>
        /// Returns "" when the current element is not INamed, and also for an empty name, which is
        /// never recorded; StartXmlElement then leaves the id unset.
        /// </summary>
        private string GetName()
        {
            if (currentElement is INamed drawingElement)
            {
                if (!lastIndex.ContainsKey(drawingElement.Name))
                {
                    if (!string.IsNullOrEmpty(drawingElement.Name))
                    {
                        lastIndex[drawingElement.Name] = 0;
                    }
                    return drawingElement.Name;
                }
                else
                {
                    return drawingElement.Name + (++lastIndex[drawingElement.Name]);
                }
            }
            return "";
        }


        /// <summary>
        /// The element most recently passed to StartElement, or null when it is not an
        /// IDrawingElement; GetName reads it.
        /// </summary>
        private IDrawingElement currentElement;

        /// <summary>
        /// When the element has a non-empty hyperlink, an a element opens first. The link then
        /// wraps everything drawn for the element, and because isNamed was just reset, it is the a
        /// element that receives the element's id.
        /// </summary>
        public override void StartElement(object element)
        {
            currentElement = element as IDrawingElement;
            isNamed = false;
            if (currentElement is ISupportHyperlink supportHyperlink && supportHyperlink.Hyperlink != null && !supportHyperlink.Hyperlink.IsEmpty)
            {
                NewHyperlink(supportHyperlink.Hyperlink.Url);
            }
        }

        private XmlElement NewHyperlink(string url)
        {
            StartXmlElement("a");
            WriteString("xlink:href", url);
            return Element;
        }

        /// <summary>
        /// Uses the same test as StartElement to close the a element, so the two checks must stay
        /// in step to keep the XML nesting balanced.
        /// </summary>
        public override void EndElement(object element)
        {
            if (element is ISupportHyperlink supportHyperlink && supportHyperlink.Hyperlink != null && !supportHyperlink.Hyperlink.IsEmpty)
            {
                EndXmlElement();
            }
        }

        /// <summary>
        /// Restores the parent style saved by StartXmlElement. Each call must match one
        /// StartXmlElement, otherwise popping the empty stack throws.
        /// </summary>
        public override void EndXmlElement()
        {
            base.EndXmlElement();
            Style = this.styles.Pop();
        }

        /// <summary>
        /// A null pen only sets the stroke to none; the other stroke properties keep the values
        /// inherited through the clone.
        /// </summary>
        public override void SetPen(Pen pen, Rectangle2D bounds)
        {
            if (pen != null)
            {
                Style.Stroke = GetFormatFill(pen.Stroke, bounds);
                Style.StrokeOpacity = GetFillOpacity(pen.Stroke);
                Style.StrokeLineCap = pen.StrokeCap;
                Style.StrokeLineJoin = pen.StrokeJoin;
                Style.StrokeWidth = pen.StrokeWidth;
                Style.StrokePattern = pen.StrokePattern;
            }
            else
            {
                Style.Stroke = "none";
            }
        }

        /// <summary>
        /// A color element carries the colour string, or "none", in its Id (see NewSolidFill). Any
        /// other element is a definition, referenced as url(#id). A null result from the converter
        /// becomes "none".
        /// </summary>
        private string GetFormatFill(FillPattern fill, Rectangle2D bounds)
        {
            var fillElement = FillPatternConverter.ConvertToXmlElement(fill, this, bounds);
            if (fillElement != null)
            {
                if (fillElement.Tag == "color")
                {
                    return fillElement.Id;
                }
                else
                {
                    return $"url(#{fillElement.Id})";
                }
            }
            else
            {
                return "none";
            }
        }
        /// <summary>
        /// Opacity is stored apart from the colour, so it is written as its own fill-opacity
        /// property.
        /// </summary>
        public override void SetFill(FillPattern fill, Rectangle2D bounds)
        {
            Style.Fill = GetFormatFill(fill, bounds);
            Style.FillOpacity = GetFillOpacity(fill);
        }

        /// <summary>
        /// This only updates Style; WriteFont turns these values into attributes.
        /// </summary>
        public override void SetFont(Font font)
        {
            Style.FontFamily = font.FontFamily;
            Style.FontSize = font.FontSize;
            Style.IsBold = font.IsBold;
            Style.IsItalic = font.IsItalic;
        }

        /// <summary>
        /// Embeds the image bytes as a base64 data URI labelled as PNG. preserveAspectRatio none
        /// stretches the image to exactly the given size.
        /// </summary>
        public override void DrawImage(ImageData image, Vector2D location, Vector2D size)
        {
            this.StartXmlElement("image");
            this.WriteDouble("x", location.X, 0);
            this.WriteDouble("y", location.Y, 0);
            this.WriteDouble("width", size.X, 0);
            this.WriteDouble("height", size.Y, 0);
            this.WriteString("preserveAspectRatio", "none");
            var src = Convert.ToBase64String(image.ImageStream);
            this.WriteString("xlink:href", ("data:image/png;base64," + src));
            this.EndXmlElement();
        }

        /// <summary>
        /// Stroke and fill go into one style attribute and fonts into separate attributes. Without
        /// allProps, only values that differ from the parent style on the stack are written, and
        /// unchanged ones are inherited in SVG. The stack must not be empty, so a StartXmlElement
        /// has to come first.
        /// </summary>
        public override void WriteStyle(bool allProps = false)
        {
            var st = new System.Text.StringBuilder();
            this.FormatPen(st, allProps);
            this.FormatFill(st, allProps);
            this.WriteString("style", st.ToString());
            WriteFont(allProps);
        }

        private void WriteFont(bool allProps = false)
        {
            var style = styles.Peek();
            if (style.FontFamily != Style.FontFamily || allProps)
            {
                WriteString("font-family", Style.FontFamily);
            }
            if (style.FontSize != Style.FontSize || allProps)
            {
                WriteString("font-size", XmlWriterHelper.DoubleToString(Style.FontSize));
            }
            if (style.IsBold != Style.IsBold || allProps)
            {
                WriteString("font-weight", Style.IsBold ? "bold" : "");
            }
            if (style.IsItalic != Style.IsItalic || allProps)
            {
                WriteString("font-style", Style.IsItalic ? "italic" : "");
            }
        }


        /// <summary>
        /// fill-rule:evenodd is written only with allProps, that is on the root, and descendants
        /// inherit it from there.
        /// </summary>
        private void FormatFill(StringBuilder st, bool allProps = false)
        {
            var style = styles.Peek();
            if(style.Fill != Style.Fill || allProps)
            {
                st.AppendFormat("fill:{0};", Style.Fill);
            }
            if (style.FillOpacity != Style.FillOpacity || allProps)
            {
                st.AppendFormat("fill-opacity:{0};", XmlWriterHelper.DoubleToString(Style.FillOpacity));
            }
            if (allProps)
            {
                st.AppendFormat("fill-rule:evenodd");
            }
        }

        private void FormatPen(StringBuilder st, bool allProps = false)
        {
            var style = styles.Peek();
            if(style.Stroke != Style.Stroke || allProps)
            {
                st.AppendFormat("stroke:{0};", Style.Stroke);
            }
            if (style.StrokeOpacity != Style.StrokeOpacity || allProps)
            {
                st.AppendFormat("stroke-opacity:{0};", XmlWriterHelper.DoubleToString(Style.StrokeOpacity));
            }
            if (style.StrokeLineCap != Style.StrokeLineCap || allProps)
            {
                // The enum member's name is lowercased, so member names must spell the SVG
                // keyword, such as round.
                st.AppendFormat("stroke-linecap:{0};", Style.StrokeLineCap.ToString().ToLower());
            }
            if (style.StrokeLineJoin != Style.StrokeLineJoin || allProps)
            {
                st.AppendFormat("stroke-linejoin:{0};", Style.StrokeLineJoin.ToString().ToLower());
            }
            if (style.StrokeWidth != Style.StrokeWidth || allProps)
            {
                st.AppendFormat("stroke-width:{0};", XmlWriterHelper.DoubleToString(Style.StrokeWidth));
            }
            // Dash widths are joined with spaces, so widths 4 and 2 give stroke-dasharray:4 2; a
            // solid pattern resets the array to none.
            if (style.StrokePattern != Style.StrokePattern || allProps)
            {
                if (Style.StrokePattern != LinePattern.Solid)
                {
                    st.Append($"stroke-dasharray:{string.Join(" ", Style.StrokePattern.DashWidths)};");
                }
                else
                {
                    st.Append($"stroke-dasharray:none;");
                }
            }
        }

        /// <summary>
        /// This is not a real SVG element: the colour string travels in Id, and the element is
        /// never added to defs. GetFormatFill and NewMask recognise it by its color tag.
        /// </summary>
        public override XmlElement NewSolidFill(SolidFill fill)
        {
            var element = new XmlElement("color");
            element.Id = FillPattern.IsFillTransparent(fill) ? "none" : fill.Color.ToHexColor();
            return element;
        }


        /// <summary>
        /// A two-colour fill becomes a multi-step gradient with the start colour at offset 0 and
        /// the end colour at offset 1, so both kinds share one writer.
        /// </summary>
        public override XmlElement NewLinearGradient(LinearFill fill)
        {
            var multiFill = new MultiStepLinearFill()
            {
                StartPoint = fill.GetStartGradientPoint(),
                EndPoint = fill.GetEndGradientPoint()
            };
            multiFill.Stops.Add(new GradientFillStop(fill.StartColor, 0));
            multiFill.Stops.Add(new GradientFillStop(fill.EndColor, 1));
            return NewMultiStepGradient(multiFill);
        }

        /// <summary>
        /// objectBoundingBox units make the start and end points fractions of the filled shape's
        /// own box, so (0,0) to (1,0) runs across its full width.
        /// </summary>
        public override XmlElement NewMultiStepGradient(MultiStepLinearFill fill)
        {
            var element = new XmlElement("linearGradient");
            element.Id = NewName("linearGradient");
            XmlWriterHelper.WriteVector(element, "x1", "y1", fill.StartPoint);
            XmlWriterHelper.WriteVector(element, "x2", "y2", fill.EndPoint);
            XmlWriterHelper.WriteString(element, "gradientUnits", "objectBoundingBox");
            AddStops(element, fill);
            AddDef(element);
            return element;
        }

        /// <summary>
        /// Composes, in the order transf1 * transform * transf2, a scale by the inverse image size,
        /// the fill's own transform, and a scale to the bounds size followed by a move to the
        /// bounds location. Example: a 200×100 image gives a first scale of (0.005, 0.01), and
        /// bounds of size 50×40 at (10, 20) give a scale of (50, 40) and a shift of (10, 20).
        /// </summary>
        public static AffineTransform ConvertTransformImage(Vector2D imageSize, AffineTransform transform, Rectangle2D bounds)
        {
            var transf1 = AffineTransform.CreateScaleTransform(new Vector2D(1, 1).DivideComponents(imageSize));
            var transf2 = AffineTransform.CreateScaleTransform(bounds.Size) *
                AffineTransform.CreateTranslateTransform(bounds.Location);
            transform = transf1 * transform * transf2;
            return transform;
        }

        /// <summary>
        /// The pattern tile is exactly the image's pixel size in user space, and patternTransform
        /// then maps that tile onto the filled bounds.
        /// </summary>
        public override XmlElement NewBitmapFill(BitmapFill fill, Rectangle2D bounds)
        {
            var element = new XmlElement("pattern");
            element.Id = NewName("pattern");
            var imageSize = MeasureImage(fill.ImageData);
            XmlWriterHelper.WriteVector(element, "x", "y", Vector2D.Empty);
            XmlWriterHelper.WriteVector(element, "width", "height", imageSize.Size);
            var transfString = ConvertTransformImage(imageSize.Size, fill.Transform, bounds);
            XmlWriterHelper.WriteString(element, "patternTransform", this.TransformToString(transfString));
            XmlWriterHelper.WriteString(element, "patternUnits", "userSpaceOnUse");
            var imageElement = new XmlElement("image");
            element.Childs.Add(imageElement);
            XmlWriterHelper.WriteVector(imageElement, "x", "y", Vector2D.Empty);
            XmlWriterHelper.WriteVector(imageElement, "width", "height", imageSize.Size);
            XmlWriterHelper.WriteString(imageElement, "preserveAspectRatio", "none");
            XmlWriterHelper.WriteString(imageElement, "xlink:href", "data:image/png;base64," + Convert.ToBase64String(fill.Image));
            AddDef(element);
            return element;
        }

        /// <summary>
        /// Every definition goes through here so that InsertDefs can emit all of them together.
        /// </summary>
        public void AddDef(XmlElement element)
        {
            defs.Childs.Add(element);
        }

        /// <summary>
        /// stop-opacity is written only for a non-opaque colour: alpha 128 gives 128 / 255 ≈ 0.502.
        /// </summary>
        private void AddStops(XmlElement gradient, GradientFillBase fill)
        {
            foreach(var stop in fill.Stops)
            {
                var st = new XmlElement("stop");
                st.Attributes["offset"] = XmlWriterHelper.DoubleToString(stop.Offset);
                st.Attributes["stop-color"] = stop.Color.ToHexColor();
                if (stop.Color.A != 255) st.Attributes["stop-opacity"] = XmlWriterHelper.DoubleToString(stop.Color.A / 255.0);
                gradient.Childs.Add(st);
            }
        }

        /// <summary>
        /// The centre and radius are in objectBoundingBox units, that is fractions of the shape's
        /// box. gradientTransform is written only when the fill transform is not the identity, and
        /// it uses the same matrix order as TransformToString.
        /// </summary>
        public override XmlElement NewRadialGradient(RadialFill fill)
        {
            var gradient = new XmlElement("radialGradient");
            gradient.Id = NewName("radialGradient");
            XmlWriterHelper.WriteVector(gradient, "cx", "cy", fill.Center);
            XmlWriterHelper.WriteDouble(gradient, "r", fill.Radius, 0);
            XmlWriterHelper.WriteString(gradient, "gradientUnits", "objectBoundingBox");
            if (!fill.Transform.IsIdentity())
            {
                XmlWriterHelper.WriteString(gradient, "gradientTransform", $"matrix({XmlWriterHelper.DoubleToString(fill.Transform.M00)}," +
                                    $"{XmlWriterHelper.DoubleToString(fill.Transform.M10)}," +
                                    $"{XmlWriterHelper.DoubleToString(fill.Transform.M01)}," +
                                    $"{XmlWriterHelper.DoubleToString(fill.Transform.M11)}," +
                                    $"{XmlWriterHelper.DoubleToString(fill.Transform.M02)}," +
                                    $"{XmlWriterHelper.DoubleToString(fill.Transform.M12)})");
            }
            AddStops(gradient, fill);
            AddDef(gradient);
            return gradient;
        }

        /// <summary>
        /// The hatch is drawn into a separate, fresh context, and its top-level elements are then
        /// moved into a pattern tile of GetPatternSize in user space, so the tile does not scale
        /// with the shape.
        /// </summary>
        public override XmlElement NewHatchFill(HatchFill fill, Rectangle2D bounds)
        {
            var context = new SvgDrawingContext(textMeasure, textMode);
            fill.DrawPattern(context, true);
            var element = new XmlElement("pattern");
            element.Id = NewName("pattern");
            XmlWriterHelper.WriteVector(element, "x", "y", Vector2D.Empty);
            XmlWriterHelper.WriteVector(element, "width", "height", fill.GetPatternSize());
            XmlWriterHelper.WriteString(element, "patternUnits", "userSpaceOnUse");
            var g = new XmlElement("g");
            element.Childs.Add(g);

            // The first child's style is put on the group, and every child's own style is removed,
            // so all hatch elements are drawn with that one style.
            var style = context.Element.Childs[0].Attributes.Where(aa=>aa.Key == "style").FirstOrDefault();
            g.Attributes["style"] = style.Value;
            foreach (var child in context.Element.Childs)
            {
                child.Attributes.Remove("style");
                g.Childs.Add(child);
            }
            AddDef(element);
            return element;
        }

        /// <summary>
        /// Builds a luminance mask: a rectangle over the element's bounding box, filled with the
        /// mask fill. Gradient stops are recoloured white, so only their stop opacities vary the
        /// mask. A solid colour fills the rectangle directly. Returns null when the fill converts
        /// to nothing.
        /// </summary>
        public override XmlElement NewMask(FillPattern opacityMask, IDrawingElement element, Rectangle2D bounds)
        {
            var xmlElement = FillPatternConverter.ConvertToXmlElement(opacityMask, this, bounds);
            if (xmlElement != null)
            {
                if (xmlElement.Tag != "color")
                {
                    foreach (var child in xmlElement.Childs.Where(e => e.Tag == "stop"))
                    {
                        child.Attributes["stop-color"] = "white";
                    }
                }
                var elBounds = element.GetBoundingBox();
                var mask = new XmlElement("mask");
                mask.Id = NewName("mask");
                var rect = new XmlElement("rect");
                XmlWriterHelper.WriteVector(rect, "x", "y", elBounds.Location);
                XmlWriterHelper.WriteVector(rect, "width", "height", elBounds.Size);
                if (xmlElement.Tag != "color")
                {
                    XmlWriterHelper.WriteString(rect, "fill", $"url(#{xmlElement.Id})");
                }
                else
                {
                    XmlWriterHelper.WriteString(rect, "fill", xmlElement.Id);
                }
                mask.Childs.Add(rect);
                AddDef(mask);
                return mask;
            }
            return null;
        }

        /// <summary>
        /// Opacity on a g element applies to the group as a whole after its children are
        /// composited; EndOpacityLayer closes it.
        /// </summary>
        public override void StartOpacityLayer(double opacity, Shadow shadow)
        {
            StartXmlElement("g");
            Element.Attributes.Add("opacity", XmlWriterHelper.DoubleToString(opacity));
        }

        public override void EndOpacityLayer()
        {
            EndXmlElement();
        }

        /// <summary>
        /// All measuring is delegated to the text measure given to the constructor.
        /// </summary>
        public override Vector2D MeasureText(string text, Font font, TextFormat? textFormat = null)
        {
            return textMeasure.MeasureText(text,font, textFormat);
        }

        public override Vector2D MeasureText(string text, Font font, Vector2D size, TextFormat? textFormat = null)
        {
            return textMeasure.MeasureText(text, font, size, textFormat);
        }

        public override Vector2D MeasureTextLine(string text, Font font, TextFormat? textFormat = null)
        {
            return textMeasure.MeasureTextLine(text, font, textFormat);
        }

        public override ImageSize MeasureImage(ImageData image)
        {
            return textMeasure.MeasureImage(image);
        }
    }
}
