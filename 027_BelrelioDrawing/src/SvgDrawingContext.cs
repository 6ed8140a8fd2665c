using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;

namespace Belrelio.Drawing
{
	/// <summary>
	/// Svg drawing context
	/// </summary>
	public class SvgDrawingContext : DrawingContextBase
	{
		/// <summary>
		/// Svg output
		/// </summary>
		private readonly XmlWriter xmlWriter;
		/// <summary>
		/// In-page image mode
		/// </summary>
		private readonly InpaceImageMode imageMode;
		/// <summary>
		/// Image analyzer
		/// </summary>
		private readonly IImageAnalyzerProvider imageAnalyzerProvider;
		/// <summary>
		/// Font analyzer
		/// </summary>
		private readonly IFontAnalyzerProvider fontAnalyzerProvider;
		/// <summary>
		/// Export image provider
		/// </summary>
		private readonly IExportImageProvider exportImageProvider;
		/// <summary>
		/// Hyperlink formatter
		/// </summary>
		private readonly IHyperlinkFormatter hyperlinkFormatter;
		/// <summary>
		/// Image names
		/// </summary>
		public List<Tuple<ImageData, string>> ImageNames { get; set; }
		/// <summary>
		/// Fill patterns for element
		/// </summary>
		private readonly List<FillPattern> fillPatterns;
		/// <summary>
		/// Fill number
		/// </summary>
		private int fillNumber;
		/// <summary>
		/// Fill number for current
		/// </summary>
		private int currentFillNumber;
		/// <summary>
		/// Show style
		/// </summary>
		private bool showStyle = true;

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="xmlWriter">Xml output</param>
		/// <param name="imageAnalyzerProvider">Image analyzer provider</param>
		/// <param name="fontAnalyzerProvider">Font analyzer provider</param>
		/// <param name="exportImageProvider">Export image provider</param>
		/// <param name="hyperlinkFormatter">Hyperlink formatter</param>
		/// <param name="imageMode">In-page image mode</param>
		public SvgDrawingContext(XmlWriter xmlWriter, IImageAnalyzerProvider imageAnalyzerProvider, IFontAnalyzerProvider fontAnalyzerProvider, IExportImageProvider exportImageProvider, IHyperlinkFormatter hyperlinkFormatter, InpaceImageMode imageMode = InpaceImageMode.EmbeddedImages)
		{
			this.xmlWriter = xmlWriter;
			this.imageAnalyzerProvider = imageAnalyzerProvider;
			this.fontAnalyzerProvider = fontAnalyzerProvider;
			this.exportImageProvider = exportImageProvider;
			this.hyperlinkFormatter = hyperlinkFormatter;
			this.imageMode = imageMode;

			fillPatterns = new List<FillPattern>();
			ImageNames = new List<Tuple<ImageData, string>>();
		}

		/// <summary>
		/// Start element draw
		/// </summary>
		public void StartElementDraw()
		{
			// Pattern ids for this element start at the running fillNumber. GetFormatFill hands
			// them out with currentFillNumber in the same order they are added to fillPatterns.
			// EndElementDraw writes the defs from that same list while advancing fillNumber, so
			// each reference id matches its definition id. Changing either order breaks the links.
			fillPatterns.Clear();
			currentFillNumber = fillNumber;
		}

		/// <summary>
		/// End element draw
		/// </summary>
		public void EndElementDraw()
		{
			if (fillPatterns.Count == 0)
				return;

			// Write all for element
			xmlWriter.WriteStartElement("defs");
			// The ids are consumed in list order. This must match the order in which GetFormatFill
			// assigned them.
			foreach (var item in fillPatterns)
				SvgFillPatternWriter.Write(xmlWriter, item, fillNumber++);

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Draw all
		/// </summary>
		/// <param name="root">Root element</param>
		public void DrawAll(IDrawingElement root)
		{
			bool includeInMap = hyperlinkFormatter.IncludeInMap(root);
			if (includeInMap)
			{
				// The anchor stays open until after all children are drawn, so the link and its
				// handlers cover the whole subtree.
				xmlWriter.WriteStartElement("a");
				xmlWriter.WriteAttributeString("xlink", "href", null, hyperlinkFormatter.FormatHyperlink(root));
				xmlWriter.WriteAttributeString("target", hyperlinkFormatter.GetHyperlinkTarget(root));

				WriteIfExist(xmlWriter, "onclick", hyperlinkFormatter.OnClick(root));
				WriteIfExist(xmlWriter, "onmousedown", hyperlinkFormatter.OnMouseDown(root));
				WriteIfExist(xmlWriter, "onmouseup", hyperlinkFormatter.OnMouseUp(root));
				WriteIfExist(xmlWriter, "onmouseover", hyperlinkFormatter.OnMouseOver(root));
				WriteIfExist(xmlWriter, "onmousemove", hyperlinkFormatter.OnMouseMove(root));
				WriteIfExist(xmlWriter, "onmouseout", hyperlinkFormatter.OnMouseOut(root));
			}

			// Composite elements draw nothing themselves. Their children get their own Start/End
			// pair after this one's defs are written, so Clear never drops patterns that have not
			// been written yet.
			StartElementDraw();
			if (!(root is ICompositeDrawingElement))
				root.Draw(this);
			EndElementDraw();

			var parent = root as ICompositeDrawingElement;
			if (parent != null)
			{
				foreach (var element in parent.Elements)
					DrawAll(element);
			}

			// This closes the anchor opened above, and only when one was opened.
			if (includeInMap)
				xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Write attribute if value is not empty
		/// </summary>
		/// <param name="xmlWriter">Xml output</param>
		/// <param name="tag">Tag name</param>
		/// <param name="value">Value</param>
		private void WriteIfExist(XmlWriter xmlWriter, string tag, string value)
		{
			if (!String.IsNullOrEmpty(value))
				xmlWriter.WriteAttributeString(tag, value);
		}

		#region Formatters

		/// <summary>
		/// Show style
		/// </summary>
		public bool ShowStyle
		{
			get
			{
				return showStyle;
			}
			set
			{
				showStyle = value;
			}
		}

		/// <summary>
		/// Get format double
		/// </summary>
		/// <param name="value">Value</param>
		/// <returns>Format double</returns>
		public static string GetFormatDouble(double value)
		{
			// The decimal separator is forced to "." whatever the thread culture, because SVG
			// numbers need it. The format gives at most four decimals with no trailing zeros, so
			// 1.23456 becomes "1.2346" and 2.0 becomes "2".
			var culture = new CultureInfo("")
			{
				NumberFormat = { NumberDecimalSeparator = "."}
			};

			return String.Format(culture, "{0:0.####}", value);
		}

		/// <summary>
		/// Returns wrapper if value is not empty or default
		/// For ex.
		/// localName='fill', value='red' => 'fill: red;'
		/// localName='fill', value='' => ''
		/// localName='fill', value=defaultValue => ''
		/// </summary>
		/// <param name="localName">Name</param>
		/// <param name="value">Value</param>
		/// <param name="defaultValue">Default value</param>
		/// <returns>Wrapper</returns>
		private string GetWrapper(string localName, string value, string defaultValue = "")
		{
			// Empty values and values equal to the default produce no declaration. This keeps the
			// style string short.
			if (!String.IsNullOrEmpty(value) && value != defaultValue)
				return $"{localName}:{value};";
			return "";
		}

		/// <summary>
		/// Get format fill
		/// </summary>
		/// <param name="fill">Fill pattern</param>
		/// <returns>Fill in svg format</returns>
		private string GetFormatFill(FillPattern fill)
		{
			if (fill == null)
				return "none";

			// When the converter's string holds the placeholder, the fill needs a pattern
			// definition. Calling this method therefore records the pattern and uses up an id, so
			// every call adds another definition.
			string result = SvgFillPatternConverter.ConvertToString(fill);

			// Need create background
			if (result.Contains("#NUMBER"))
			{
				fillPatterns.Add(fill);
				return result.Replace(
					"#NUMBER",
					(currentFillNumber++).ToString()
				);
			}

			return result;
		}

		/// <summary>
		/// Get opacity for 'fill'
		/// </summary>
		/// <param name="fill">Fill pattern</param>
		/// <returns>Opacity</returns>
		private string GetFormatFillOpacity(FillPattern fill)
		{
			var solidFill = fill as SolidFill;
			if (solidFill != null)
			{
				// Alpha is mapped from 0 to 255 onto 0 to 1. For example, A=128 gives 0.50196,
				// which is written as "0.502". Non-solid fills give an empty string, so no opacity
				// is written.
				return GetFormatDouble(MathUtilities.Clamp(solidFill.Color.A / 255.0, 0.0, 1.0));
			}
			return "";
		}

		/// <summary>
		/// Get dash array
		/// </summary>
		/// <param name="line">Line pattern</param>
		/// <returns>Dash array</returns>
		private string GetFormatLinePattern(LinePattern line)
		{
			var array = line.GetStrokeDashArray();
			// No dash array means a solid stroke, so the declaration is dropped. Values are
			// comma-separated, for example "4,2".
			if (array == null)
				return "";

			var builder = new StringBuilder();
			for (int i = 0; i < array.Count; i++)
			{
				if (i != 0)
					builder.Append(',');
				builder.Append(GetFormatDouble(array[i]));
			}
			return builder.ToString();
		}

		/// <summary>
		/// Get style value
		/// </summary>
		/// <param name="fill">Fill pattern</param>
		/// <param name="pen">Pen pattern</param>
		/// <returns>Format style value</returns>
		private string GetFormatStyle(FillPattern fill, Pen pen)
		{
			// The fill is formatted before the stroke, so when both need patterns the fill gets
			// the lower id.
			return (
				GetWrapper("fill", GetFormatFill(fill)) +
				GetWrapper("fill-opacity", GetFormatFillOpacity(fill), "1") +
				GetWrapper("stroke-width", GetFormatDouble(pen.StrokeWidth)) +
				GetWrapper("stroke-opacity", GetFormatFillOpacity(pen.Stroke), "1") +
				GetWrapper("stroke", GetFormatFill(pen.Stroke)) +
				GetWrapper("stroke-dasharray", GetFormatLinePattern(pen.StrokePattern)));
		}

		/// <summary>
		/// Fomatting points
		/// </summary>
		/// <param name="points">Points</param>
		/// <returns>Formatted points in svg format</returns>
		private string GetFormatPoints(IEnumerable<Vector2D> points)
		{
			var builder = new StringBuilder();
			foreach (var point in points)
			{
				builder.Append(GetFormatDouble(point.X));
				builder.Append(',');
				builder.Append(GetFormatDouble(point.Y));
				builder.Append(' ');
			}
			// Points come out as "x,y x,y". Trim removes the trailing space, and an empty sequence
			// gives "".
			return builder.ToString().Trim();
		}

		#endregion

		#region Write in xml

		/// <summary>
		/// Write attribute
		/// </summary>
		/// <param name="localName">Local name</param>
		/// <param name="value">Value</param>
		private void WriteAttributeString(string localName, double value)
		{
			xmlWriter.WriteAttributeString(localName, GetFormatDouble(value));
		}

		/// <summary>
		/// Write atribute
		/// </summary>
		/// <param name="localName">Local name</param>
		/// <param name="value">Value</param>
		private void WriteAttributeString(string localName, string value)
		{
			xmlWriter.WriteAttributeString(localName, value);
		}

		/// <summary>
		/// Write position
		/// </summary>
		/// <param name="location">Location</param>
		/// <param name="size">Size</param>
		private void WritePosition(Vector2D location, Vector2D size)
		{
			WriteAttributeString("x", location.X);
			WriteAttributeString("y", location.Y);
			WriteAttributeString("width", size.X);
			WriteAttributeString("height", size.Y);
		}

		/// <summary>
		/// Write style
		/// </summary>
		/// <param name="fill">Fill pattern</param>
		/// <param name="pen">Pen</param>
		private void WriteStyle(FillPattern fill, Pen pen)
		{
			// When ShowStyle is off, no style attribute is written, but no fill ids are used up
			// either.
			if (ShowStyle)
				WriteAttributeString("style", GetFormatStyle(fill, pen));
		}

		/// <summary>
		/// Write corner radius
		/// </summary>
		/// <param name="cornerRadius">Corner radius</param>
		private void WriteCornerRadius(double cornerRadius)
		{
			WriteAttributeString("rx", cornerRadius);
			WriteAttributeString("ry", cornerRadius);
		}

		/// <summary>
		/// Write transform
		/// </summary>
		/// <param name="transform"></param>
		private void WriteTransform(string transform)
		{
			if (!String.IsNullOrEmpty(transform))
				WriteAttributeString("transform", transform);
		}

		/// <summary>
		/// Write font properties
		/// </summary>
		/// <param name="font">Font properties</param>
		/// <param name="textFill">Text color</param>
		private void WriteFontProperties(Font font, FillPattern textFill)
		{
			// When ShowStyle is off, text carries no font or colour attributes.
			if (ShowStyle)
			{
				WriteAttributeString("font-family", font.FontFamily);
				WriteAttributeString("font-size", font.FontSize);
				if (font.IsBold)
					WriteAttributeString("font-weight", "bold");
				if (font.IsItalic)
					WriteAttributeString("font-style", "italic");
				WriteAttributeString("fill", GetFormatFill(textFill));
			}
		}

		/// <summary>
		/// Write position for text field
		/// </summary>
		/// <param name="textAlign">Text header align</param>
		/// <param name="left">Left</param>
		/// <param name="right">Right</param>
		private void WriteFontHorizontalProperties(TextAlign textAlign, double left, double right)
		{
			switch (textAlign)
			{
				case TextAlign.Left:
					WriteAttributeString("x", left);
					WriteAttributeString("text-anchor", "start");
					break;
				case TextAlign.Center:
					// Centred text is anchored at the middle of the span, so the renderer centres
					// each line itself.
					WriteAttributeString("x", (left + right) / 2);
					WriteAttributeString("text-anchor", "middle");
					break;
				case TextAlign.Right:
					WriteAttributeString("x", right);
					WriteAttributeString("text-anchor", "end");
					break;
			}
		}

		#endregion

		protected override void OwnDrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen)
		{
			xmlWriter.WriteStartElement("rect");
			WritePosition(location, size);
			WriteStyle(fill, pen);
			WriteCornerRadius(cornerRadius);

			xmlWriter.WriteEndElement();
		}

		protected override void OwnDrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen)
		{
			xmlWriter.WriteStartElement("ellipse");

			WriteAttributeString("cx", location.X + size.X / 2);
			WriteAttributeString("cy", location.Y + size.Y / 2);
			WriteAttributeString("rx", size.X / 2);
			WriteAttributeString("ry", size.Y / 2);

			WriteStyle(fill, pen);

			xmlWriter.WriteEndElement();
		}

		protected override void OwnDrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen)
		{
			xmlWriter.WriteStartElement("line");

			WriteAttributeString("x1", startPoint.X);
			WriteAttributeString("y1", startPoint.Y);
			WriteAttributeString("x2", endPoint.X);
			WriteAttributeString("y2", endPoint.Y);

			WriteStyle(null, pen);

			xmlWriter.WriteEndElement();
		}

		protected override void OwnDrawPolygon(IEnumerable<Vector2D> points, FillPattern fill, Pen pen)
		{
			xmlWriter.WriteStartElement("polygon");
			WriteAttributeString("points", GetFormatPoints(points));
			WriteStyle(fill, pen);
			xmlWriter.WriteEndElement();
		}

		protected override void OwnDrawPolyline(IEnumerable<Vector2D> points, Pen pen)
		{
			xmlWriter.WriteStartElement("polyline");
			WriteAttributeString("points", GetFormatPoints(points));
			WriteStyle(null, pen);
			xmlWriter.WriteEndElement();
		}

		protected override void OwnDrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen)
		{
			xmlWriter.WriteStartElement("g");
			WriteStyle(fill, pen);

			SvgGeometryBuilder.BuildGeometry(xmlWriter, geometry);

			xmlWriter.WriteEndElement();
		}

		protected override void OwnDrawImage(ImageData image, Vector2D location, Vector2D size, PictureScaleMode mode)
		{
			xmlWriter.WriteStartElement("image");
			// Real image size
			Vector2D imageSize = size;
			try
			{
				imageSize = imageAnalyzerProvider.GetImageSize(image);
			}
			catch { }

			// The image keeps its own pixel size here, and the transform below scales it to the
			// target box. The scales are set to 0 when an image dimension is near zero, which
			// avoids dividing by zero.
			WriteAttributeString("width", imageSize.X);
			WriteAttributeString("height", imageSize.Y);

			double scaleX = Math.Abs(imageSize.X) > 1e-9 ? size.X / imageSize.X : 0;
			double scaleY = Math.Abs(imageSize.Y) > 1e-9 ? size.Y / imageSize.Y : 0;

			if (mode == PictureScaleMode.Uniform)
			{
				// Saving aspect ratio translate
				double min = Math.Min(scaleX, scaleY);
				// The smaller scale is used on both axes and the result is centred in the box. For
				// example, a 100x50 box and a 200x200 image give scales 0.5 and 0.25, so min is
				// 0.25. The image is drawn 50x50 and shifted by (50,25)-(25,25), which is (25,0)
				// from the location.
				var newLocation = location + size / 2 - imageSize * min / 2;
				WriteTransform(String.Format("translate({0},{1})scale({2},{3})", GetFormatDouble(newLocation.X),
					GetFormatDouble(newLocation.Y), GetFormatDouble(min), GetFormatDouble(min)));
			}
			else
			{
				// Other translate
				WriteTransform(String.Format("translate({0},{1})scale({2},{3})", GetFormatDouble(location.X),
					GetFormatDouble(location.Y), GetFormatDouble(scaleX), GetFormatDouble(scaleY)));
			}

			if (imageMode == InpaceImageMode.EmbeddedImages)
			{
				var base64string = Convert.ToBase64String(image.ImageStream);
				xmlWriter.WriteAttributeString("xlink", "href", null, "data:image/png;base64," + base64string);
			}
			else
			{
				// In external mode the href is whatever path the export provider returns.
				var path = exportImageProvider.SaveImage(image);
				xmlWriter.WriteAttributeString("xlink", "href", null, path);
			}
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Draw text method (self drawing)
		/// </summary>
		/// <param name="text">Text</param>
		/// <param name="textLocation">Text location</param>
		/// <param name="textSize">Text size</param>
		/// <param name="textAlign">Text align</param>
		/// <param name="font">Font properties</param>
		/// <param name="textFill">Text color</param>
		/// <param name="textBackground">Text background color</param>
		private void InnerDrawText(string text, Vector2D textLocation, Vector2D textSize, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground)
		{
			// Draw background
			xmlWriter.WriteStartElement("rect");
			// The background rectangle is one unit larger than the text block on every side.
			WriteStyle(textBackground, Pen.Transparent);
			var rectSize = new Vector2D(1, 1);
			WritePosition(textLocation - rectSize, textSize + rectSize * 2);
			xmlWriter.WriteEndElement();
			var lines = fontAnalyzerProvider.SplitTextWithTransfers(textSize.X, text, font);

			// The block height is split evenly between the wrapped lines.
			var lineHeight = textSize.Y / lines.Length;

			for (int i = 0; i < lines.Length; i++)
			{
				var line = lines[i];
				xmlWriter.WriteStartElement("text");

				// The baseline sits at 0.85 of each line's height. With a line height of 20, the
				// first baseline is at top + 17.
				WriteAttributeString("y", textLocation.Y + (i + 0.85) * lineHeight);
				WriteFontProperties(font, textFill);
				WriteFontHorizontalProperties(textAlign, textLocation.X, textLocation.X + textSize.X);
				xmlWriter.WriteString(line);

				xmlWriter.WriteEndElement();
			}
		}

		protected override void OwnDrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground)
		{
			if (text == "")
				return;
			// Only positive bounds
			bounds = bounds.GetPositiveRectangle();
			// The wrapped lines are joined with "\r" so the block size is measured for the same
			// line breaks InnerDrawText will produce.
			var splitText = String.Join("\r", fontAnalyzerProvider.SplitTextWithTransfers(bounds.Width, text, font));
			// Get sizes
			Vector2D textSize = fontAnalyzerProvider.GetMultilineBlockSize(bounds.Size, splitText, font);

			// Get text position

			Vector2D textLocation;
			// VAlign
			textLocation = new Vector2D();
			switch (vAlign)
			{
				case VAlign.Top:
					textLocation.Y = bounds.Top;
					break;
				case VAlign.Middle:
					// Middle alignment centres the block vertically. For example, bounds from 0 to
					// 100 with a 30-high block give a top of 35.
					textLocation.Y = bounds.CenterY - textSize.Y / 2;
					break;
				case VAlign.Bottom:
					textLocation.Y = bounds.Bottom - textSize.Y;
					break;
			}
			// TextAlign
			switch (textAlign)
			{
				case TextAlign.Left:
					textLocation.X = bounds.Left;
					break;
				case TextAlign.Center:
					textLocation.X = bounds.CenterX - textSize.X / 2;
					// Centred text starts half the block width left of the bounds' centre.
					break;
				case TextAlign.Right:
					textLocation.X = bounds.Right - textSize.X;
					break;
			}

			InnerDrawText(text, textLocation, textSize, textAlign, font, textFill, textBackground);
		}

		protected override void OwnDrawText(string text, Vector2D position, Vector2D textPivot, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground)
		{
			if (text == "")
				return;
			Vector2D textSize = fontAnalyzerProvider.GetMultilineBlockSize(text, font);
			// The pivot is a fraction of the block size. (0,0) puts the position at the top-left
			// corner, and (0.5,1) puts it at the bottom centre.
			Vector2D textLocation = position - textSize.MultiplyComponents(textPivot);
			InnerDrawText(text, textLocation, textSize, textAlign, font, textFill, textBackground);
		}

		protected override object OwnDrawDirect(Func<object> objectToInsert)
		{
			// Not supported
			return null;
		}

		protected override void OwnPushTransform(AffineTransform transform)
		{
			xmlWriter.WriteStartElement("g");
			// The SVG matrix order is a,b,c,d,e,f. That maps to M00, M10, M01, M11, then the
			// translations M02 and M12.
			var t = String.Format("matrix({0},{1},{2},{3},{4},{5})",
				GetFormatDouble(transform.M00), GetFormatDouble(transform.M10), GetFormatDouble(transform.M01),
				GetFormatDouble(transform.M11), GetFormatDouble(transform.M02), GetFormatDouble(transform.M12)
				);
			WriteAttributeString("transform", t);
		}

		protected override void OwnPushOpacity(double opacity)
		{
			// Opacity is applied to the group, so overlapping children fade together instead of
			// each one separately.
			xmlWriter.WriteStartElement("g");
			WriteAttributeString("opacity", opacity);
		}

		protected override void OwnPop()
		{
			// This closes the group opened by the matching push, so every push needs exactly one
			// pop.
			xmlWriter.WriteEndElement();
		}
	}
}
