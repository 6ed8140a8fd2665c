/*
 * Renders a tree of drawing elements as SVG on one XmlWriter. DrawAll walks the tree depth-first,
 * wraps each element the hyperlink formatter maps in an a element, and brackets each element's
 * drawing with StartElementDraw and EndElementDraw, while the Own* overrides write the shapes,
 * images and text with a style built from fill and pen. Gradient fills get numbered url references
 * while shapes are written, and their definitions follow in a defs block after the element. Push
 * methods open g elements that OwnPop closes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using Belrelio;
using Rectangle = Belrelio.Rectangle2D;

namespace Belrelio.Drawing
{
	public class SvgDrawingContext : DrawingContextBase
	{
		private readonly XmlWriter xmlWriter;

		private readonly InpaceImageMode imageMode;
		private readonly IImageAnalyzerProvider imageAnalyzerProvider;
		private readonly IExportImageProvider exportImageProvider;
		private readonly IHyperlinkFormatter hyperlinkFormatter;

		public List<Tuple<ImageData, string>> ImageNames { get; set; }

		/// <summary>
		/// Gradient fills the current element referenced, kept in the order their reference numbers
		/// were handed out.
		/// </summary>
		private readonly List<FillPattern> fillPatterns;
		/// <summary>
		/// Next definition number; only EndElementDraw raises it and nothing resets it, so ids
		/// never repeat between elements.
		/// </summary>
		private int fillNumber;
		/// <summary>
		/// Next reference number inside the current element; it starts at fillNumber for each
		/// element.
		/// </summary>
		private int currentFillNumber;

		public SvgDrawingContext(XmlWriter xmlWriter, IImageAnalyzerProvider imageAnalyzerProvider, ITextMeasure textMeasure, IExportImageProvider exportImageProvider, IHyperlinkFormatter hyperlinkFormatter, InpaceImageMode imageMode = InpaceImageMode.EmbeddedImages)
			: base(textMeasure)
		{
			this.xmlWriter = xmlWriter;
			this.imageAnalyzerProvider = imageAnalyzerProvider;
			this.exportImageProvider = exportImageProvider;
			this.hyperlinkFormatter = hyperlinkFormatter;
			this.imageMode = imageMode;
			this.fillPatterns = new List<FillPattern>();
			this.ImageNames = new List<Tuple<ImageData, string>>();
		}

		/// <summary>
		/// Must precede an element's shapes so the references and the later definitions count from
		/// the same number.
		/// </summary>
		public void StartElementDraw()
		{
			this.fillPatterns.Clear();
			this.currentFillNumber = this.fillNumber;
		}

		/// <summary>
		/// Writes nothing without gradients. Otherwise, with fillNumber 3, a linear fill and a
		/// radial stroke referenced as 3 and 4 become linearGradient3 and radialGradient4, leaving
		/// fillNumber at 5.
		/// </summary>
		public void EndElementDraw()
		{
			if (this.fillPatterns.Count == 0)
			{
				return;
			}

			this.xmlWriter.WriteStartElement("defs");

			foreach (var fill in this.fillPatterns)
			{
				SvgFillPatternWriter.Write(this.xmlWriter, fill, this.fillNumber++);
			}

			this.xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// The a element stays open around the children, so a link on a composite covers its
		/// subtree. A composite draws nothing itself; its start and end calls only reset the
		/// gradient state.
		/// </summary>
		public void DrawAll(IDrawingElement root)
		{
			bool hyperlinkSupport = this.hyperlinkFormatter.IncludeInMap(root);
			if (hyperlinkSupport)
			{
				this.xmlWriter.WriteStartElement("a");
				// With a null namespace the writer looks the xlink prefix up in enclosing
				// elements, so an ancestor must declare it or the call throws.
				this.xmlWriter.WriteAttributeString("xlink", "href", null, this.hyperlinkFormatter.FormatHyperlink(root));
				this.xmlWriter.WriteAttributeString("target", this.hyperlinkFormatter.GetHyperlinkTarget(root));
				WriteIfExist(this.xmlWriter, "onclick", this.hyperlinkFormatter.OnClick(root));
				WriteIfExist(this.xmlWriter, "onmousedown", this.hyperlinkFormatter.OnMouseDown(root));
				WriteIfExist(this.xmlWriter, "onmouseup", this.hyperlinkFormatter.OnMouseUp(root));
				WriteIfExist(this.xmlWriter, "onmouseover", this.hyperlinkFormatter.OnMouseOver(root));
				WriteIfExist(this.xmlWriter, "onmousemove", this.hyperlinkFormatter.OnMouseMove(root));
				WriteIfExist(this.xmlWriter, "onmouseout", this.hyperlinkFormatter.OnMouseOut(root));
			}

			this.StartElementDraw();

			if (!(root is ICompositeDrawingElement))
			{
				root.GetVisual(this).Draw(this);
			}

			this.EndElementDraw();

			var groupElement = root as ICompositeDrawingElement;

			if (groupElement != null)
			{
				foreach (var element in groupElement.Elements)
				{
					this.DrawAll(element);
				}
			}

			if (hyperlinkSupport)
			{
				xmlWriter.WriteEndElement();
			}
		}

		private void WriteIfExist(XmlWriter xmlWriter, string tag, string value)
		{
			if (!string.IsNullOrEmpty(value))
			{
				xmlWriter.WriteAttributeString(tag, value);
			}
		}

		/// <summary>
		/// When false, no style or font attributes are written, so no gradient is recorded either.
		/// </summary>
		private bool showStyle = true;

		public bool ShowStyle
		{
			get
			{
				return this.showStyle;
			}
			set
			{
				this.showStyle = value;
			}
		}

		/// <summary>
		/// Invariant culture with a dot keeps output independent of locale; at most four decimals
		/// with trailing zeros dropped: 3.0 gives 3, 2.5 gives 2.5, 1/3 gives 0.3333.
		/// </summary>
		public static string GetFormatDouble(double value)
		{
			return string.Format(new CultureInfo("")
			{
				NumberFormat = {NumberDecimalSeparator = "."}
			}, "{0:0.####}", value);
		}

		/// <summary>
		/// Yields name:value; or an empty string when the value is empty or equals the default, so
		/// an opacity of 1 is left out.
		/// </summary>
		private string GetWrapper(string localName, string value, string defaultValue = "")
		{
			return !string.IsNullOrEmpty(value) && value != defaultValue ? string.Format("{0}:{1};", localName, value) : "";
		}

		/// <summary>
		/// Null paints nothing. A result holding the #NUMBER placeholder is a gradient: the fill is
		/// recorded and the placeholder replaced with the next reference number, e.g.
		/// url(#linearGradient5).
		/// </summary>
		private string GetFormatFill(FillPattern fill)
		{
			if (fill == null)
			{
				return "none";
			}

			string result = SvgFillPatternConverter.ConvertToString(fill);
			if (result.Contains("#NUMBER"))
			{
				this.fillPatterns.Add(fill);
				return result.Replace(SvgFillPatternConverter.NumberPatter, (this.currentFillNumber++).ToString());
			}

			return result;
		}

		/// <summary>
		/// Only solid colors carry opacity: alpha 128 gives 0.502, alpha 255 gives 1, which the
		/// wrapper drops; other fills give no entry.
		/// </summary>
		private string GetFormatFillOpacity(FillPattern fill)
		{
			var solidFill = fill as SolidFill;
			if (solidFill != null)
			{
				return GetFormatDouble(MathUtilities.Clamp(solidFill.Color.A / 255.0, 0, 1));
			}

			return "";
		}

		/// <summary>
		/// Dash widths 4 and 2 give 4,2; without a dash list no stroke-dasharray is written.
		/// </summary>
		private string GetFormatLinePattern(LinePattern line)
		{
			var pattern = line.DashWidths;
			if (pattern == null)
			{
				return "";
			}

			var result = new StringBuilder();
			for (int i = 0; i < pattern.Count; i++)
			{
				if (i != 0)
				{
					result.Append(',');
				}

				result.Append(GetFormatDouble(pattern[i]));
			}

			return result.ToString();
		}

		/// <summary>
		/// The fill is formatted before the stroke, matching the order fills enter fillPatterns. An
		/// opaque red fill with an undashed width-1 opaque black pen gives
		/// fill:rgb(255,0,0);stroke-width:1;stroke:rgb(0,0,0);.
		/// </summary>
		private string GetFormatStyle(FillPattern fill, Pen pen)
		{
			return (GetWrapper("fill", this.GetFormatFill(fill)) +
					GetWrapper("fill-opacity", this.GetFormatFillOpacity(fill), "1") +
					GetWrapper("stroke-width", GetFormatDouble(pen.StrokeWidth)) +
					GetWrapper("stroke-opacity", this.GetFormatFillOpacity(pen.Stroke), "1") +
					GetWrapper("stroke", this.GetFormatFill(pen.Stroke)) +
					GetWrapper("stroke-dasharray", this.GetFormatLinePattern(pen.StrokePattern)));
		}

		/// <summary>
		/// Points (0,0) and (10,5) give 0,0 10,5; no points give an empty string.
		/// </summary>
		private string GetFormatPoints(IEnumerable<Vector2D> points)
		{
			var result = new StringBuilder();

			foreach (var point in points)
			{
				result.Append(GetFormatDouble(point.X));
				result.Append(',');
				result.Append(GetFormatDouble(point.Y));
				result.Append(' ');
			}

			return result.ToString().Trim();
		}

		private void WriteAttributeString(string localName, double value)
		{
			this.xmlWriter.WriteAttributeString(localName, GetFormatDouble(value));
		}

		private void WriteAttributeString(string localName, string value)
		{
			this.xmlWriter.WriteAttributeString(localName, value);
		}

		private void WritePosition(Vector2D location, Vector2D size)
		{
			WriteAttributeString("x", location.X);
			WriteAttributeString("y", location.Y);
			WriteAttributeString("width", size.X);
			WriteAttributeString("height", size.Y);
		}

		private void WriteStyle(FillPattern fill, Pen pen)
		{
			if (this.ShowStyle)
			{
				WriteAttributeString("style", GetFormatStyle(fill, pen));
			}
		}

		private void WriteCornerRadius(double cornerRadius)
		{
			WriteAttributeString("rx", cornerRadius);
			WriteAttributeString("ry", cornerRadius);
		}

		private void WriteTransform(string transform)
		{
			if (!string.IsNullOrEmpty(transform))
			{
				WriteAttributeString("transform", transform);
			}
		}

		/// <summary>
		/// The text fill goes through GetFormatFill, so a gradient here is numbered and defined
		/// like a shape fill.
		/// </summary>
		private void WriteFontProperties(Font font, FillPattern textFill)
		{
			if (this.ShowStyle)
			{
				WriteAttributeString("font-family", font.FontFamily);
				WriteAttributeString("font-size", font.FontSize);
				if (font.IsBold)
				{
					WriteAttributeString("font-weight", "bold");
				}
				if (font.IsItalic)
				{
					WriteAttributeString("font-style", "italic");
				}
				WriteAttributeString("fill", this.GetFormatFill(textFill));
			}
		}

		/// <summary>
		/// Left 10 and right 50 centered give x 30 with anchor middle; other alignment values write
		/// neither attribute.
		/// </summary>
		private void WriteFontHorizontalProperties(TextAlign textAlign, double left, double right)
		{
			switch (textAlign)
			{
				case TextAlign.Left:
					this.WriteAttributeString("x", left);
					this.WriteAttributeString("text-anchor", "start");
					break;
				case TextAlign.Center:
					this.WriteAttributeString("x", (left + right) / 2);
					this.WriteAttributeString("text-anchor", "middle");
					break;
				case TextAlign.Right:
					this.WriteAttributeString("x", right);
					this.WriteAttributeString("text-anchor", "end");
					break;
			}
		}

		protected override void OwnDrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen)
		{
			this.xmlWriter.WriteStartElement("rect");

			WritePosition(location, size);

			WriteStyle(fill, pen);
			WriteCornerRadius(cornerRadius);

			this.xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Location (10,20) and size (40,10) give cx 30, cy 25, rx 20, ry 5.
		/// </summary>
		protected override void OwnDrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen)
		{
			this.xmlWriter.WriteStartElement("ellipse");

			WriteAttributeString("cx", location.X + size.X / 2.0);
			WriteAttributeString("cy", location.Y + size.Y / 2.0);
			WriteAttributeString("rx", size.X / 2.0);
			WriteAttributeString("ry", size.Y / 2.0);

			WriteStyle(fill, pen);

			this.xmlWriter.WriteEndElement();
		}

		protected override void OwnDrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen)
		{
			this.xmlWriter.WriteStartElement("line");

			WriteAttributeString("x1", startPoint.X);
			WriteAttributeString("y1", startPoint.Y);
			WriteAttributeString("x2", endPoint.X);
			WriteAttributeString("y2", endPoint.Y);

			WriteStyle(null, pen);

			this.xmlWriter.WriteEndElement();
		}

		protected override void OwnDrawPolygon(IEnumerable<Vector2D> points, FillPattern fill, Pen pen)
		{
			this.xmlWriter.WriteStartElement("polygon");

			WriteAttributeString("points", GetFormatPoints(points));

			WriteStyle(fill, pen);

			this.xmlWriter.WriteEndElement();
		}

		protected override void OwnDrawPolyline(IEnumerable<Vector2D> points, Pen pen)
		{
			this.xmlWriter.WriteStartElement("polyline");

			WriteAttributeString("points", GetFormatPoints(points));

			WriteStyle(null, pen);

			this.xmlWriter.WriteEndElement();
		}

		protected override void OwnDrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen)
		{
			this.xmlWriter.WriteStartElement("g");

			this.WriteStyle(fill, pen);

			SvgGeometryBuilder.BuildGeometry(this.xmlWriter, geometry);

			this.xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Width and height hold the image's own size and the transform scales it into the box. A
		/// 200x100 image in a 100x100 box at (0,0) has scales 0.5 and 1; uniform mode uses 0.5 and
		/// centers the 100x50 result with translate(0,25)scale(0.5,0.5), other modes give
		/// translate(0,0)scale(0.5,1).
		/// </summary>
		protected override void OwnDrawImage(ImageData image, Vector2D location, Vector2D size, PictureScaleMode mode)
		{
			this.xmlWriter.WriteStartElement("image");

			Vector2D imageSize = size;

			try
			{
				// If the analyzer throws, the draw size is kept as image size, which makes both
				// scales 1.
				imageSize = this.imageAnalyzerProvider.GetImageSize(image);
			}
			catch
			{
				// ignored
			}

			WriteAttributeString("width", imageSize.X);
			WriteAttributeString("height", imageSize.Y);

			// scale factors from image size to draw size
			double scaleX = Math.Abs(imageSize.X) > 1e-9 ? size.X / imageSize.X : 0;
			double scaleY = Math.Abs(imageSize.Y) > 1e-9 ? size.Y / imageSize.Y : 0;

			if (mode == PictureScaleMode.Uniform)
			{
				double scaleRatio = Math.Min(scaleX, scaleY);
				var newLocation = location + size / 2.0 - imageSize * scaleRatio / 2.0;
				WriteTransform(string.Format("translate({0},{1})scale({2},{3})", GetFormatDouble(newLocation.X), GetFormatDouble(newLocation.Y), GetFormatDouble(scaleRatio), GetFormatDouble(scaleRatio)));
			}
			else
			{
				WriteTransform(string.Format("translate({0},{1})scale({2},{3})", GetFormatDouble(location.X), GetFormatDouble(location.Y), GetFormatDouble(scaleX), GetFormatDouble(scaleY)));
			}

			if (this.imageMode == InpaceImageMode.EmbeddedImages)
			{
				string imageString = Convert.ToBase64String(image.ImageStream);
				this.xmlWriter.WriteAttributeString("xlink", "href", null, "data:image/png;base64," + imageString);
			}
			else
			{
				// The href is whatever the export provider returns after saving the image.
				this.xmlWriter.WriteAttributeString("xlink", "href", null, exportImageProvider.SaveImage(image));
			}

			this.xmlWriter.WriteEndElement();
		}
		/// <summary>
		/// A background rectangle one unit larger per side comes first: location (10,10) and size
		/// (50,20) give x 9, y 9, width 52, height 22. Then each wrapped line gets a text element
		/// and an equal share of the block height.
		/// </summary>
		private void InnerDrawText(string text, Vector2D textLocation, Vector2D textSize, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground)
		{
			// background
			this.xmlWriter.WriteStartElement("rect");

			WriteStyle(textBackground, Pen.Transparent);

			//make responsive background 
			Vector2D backgroundFix = new Vector2D(1, 1);

			WritePosition(textLocation - backgroundFix, textSize + backgroundFix * 2);

			this.xmlWriter.WriteEndElement();

			// text
			var lines = SplitTextWithTransfers(textSize.X, text, font);

			// A block 30 high with two lines gives 15 per line and baselines at top plus 12.75 and
			// 27.75.
			double blockLineWidth = textSize.Y / lines.Length;

			for (int i = 0; i < lines.Length; i++)
			{
				var line = lines[i];

				this.xmlWriter.WriteStartElement("text");

				// 0.85 this is very much related to svg properties
				this.WriteAttributeString("y", textLocation.Y + (i + 0.85) * blockLineWidth);

				this.WriteFontProperties(font, textFill);
				this.WriteFontHorizontalProperties(textAlign, textLocation.X, textLocation.X + textSize.X);

				this.xmlWriter.WriteString(line);

				this.xmlWriter.WriteEndElement();
			}
		}

		/// <summary>
		/// Empty text writes nothing. The wrapped block is placed in the bounds: top 0, height 100
		/// and a block 20 high centered vertically give y 40. Alignment values outside these cases
		/// leave that coordinate at 0.
		/// </summary>
		protected override void OwnDrawText(string text, Rectangle bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground, TextFormat textFormat)
		{
			if (text == "")
			{
				return;
			}

			bounds = bounds.GetPositiveRectangle();

			string resultText = string.Join("\r", SplitTextWithTransfers(bounds.Width, text, font));

			var textSize = GetMultilineBlockSize(bounds.Size, resultText, font); // this was I can get width and height from TextProvider

			Vector2D textLocation = default(Vector2D);

			switch (vAlign)
			{
				case VAlign.Top:
					textLocation.Y = bounds.Top;
					break;
				case VAlign.Middle:
					textLocation.Y = bounds.CenterY - textSize.Y / 2;
					break;
				case VAlign.Bottom:
					textLocation.Y = bounds.Bottom - textSize.Y;
					break;
			}

			switch (textAlign)
			{
				case TextAlign.Left:
					textLocation.X = bounds.Left;
					break;
				case TextAlign.Center:
					textLocation.X = bounds.CenterX - textSize.X / 2;
					break;
				case TextAlign.Right:
					textLocation.X = bounds.Right - textSize.X;
					break;
			}

			InnerDrawText(text, textLocation, textSize, textAlign, font, textFill, textBackground);
		}

		/// <summary>
		/// The pivot is a fraction of the block: size (40,10), pivot (0.5,1) and position (100,100)
		/// give a top-left of (80,90).
		/// </summary>
		protected override void OwnDrawText(string text, Vector2D position, Vector2D textPivot, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground, TextFormat textFormat)
		{
			if (text == "")
			{
				return;
			}

			var textSizeResult = GetMultilineBlockSize(text, font); // this was I can get width and height from TextProvider

			Vector2D textLocation = position - textSizeResult.MultiplyComponents(textPivot);

			InnerDrawText(text, textLocation, textSizeResult, textAlign, font, textFill, textBackground);
		}

		protected override object OwnDrawDirect(Func<object> objectToInsert)
		{
			return null;
		}

		/// <summary>
		/// Leaves its g open for OwnPop. Arguments a to f are M00, M10, M01, M11, M02, M12, so
		/// points map to x' = M00*x + M01*y + M02 and y' = M10*x + M11*y + M12.
		/// </summary>
		protected override void OwnPushTransform(AffineTransform transform)
		{
			this.xmlWriter.WriteStartElement("g");

			var transformResult = string.Format("matrix({0},{1},{2},{3},{4},{5})",
				GetFormatDouble(transform.M00),
				GetFormatDouble(transform.M10),
				GetFormatDouble(transform.M01),
				GetFormatDouble(transform.M11),
				GetFormatDouble(transform.M02),
				GetFormatDouble(transform.M12));

			WriteAttributeString("transform", transformResult);
		}

		/// <summary>
		/// Its g also stays open; the opacity covers everything drawn until the matching pop.
		/// </summary>
		protected override void OwnPushOpacity(double opacity)
		{
			this.xmlWriter.WriteStartElement("g");
			WriteAttributeString("opacity", opacity);
		}

		/// <summary>
		/// Closes the innermost open element, so pushes and pops must pair up with nothing else
		/// left open between them.
		/// </summary>
		protected override void OwnPop()
		{
			this.xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Size of the text with its '\r'-separated lines, unwrapped; the bounds size does not
		/// limit it.
		/// </summary>
		private Vector2D GetMultilineBlockSize(Vector2D boundsSize, string lines, Font font)
		{
			return GetMultilineBlockSize(lines, font);
		}

		private Vector2D GetMultilineBlockSize(string lines, Font font)
		{
			return TextMeasure.GetMultilineBlockSize(lines, font);
		}

		/// <summary>
		/// Each \r-separated line wraps on its own and empty ones produce no line. A prefix fits
		/// when its width minus 0.1 is below the limit. If 8 characters of "hello world" fit, the
		/// cut moves back to the space at 5, "hello" is emitted and the rest becomes "world". A
		/// single too-wide character is still emitted alone.
		/// </summary>
		private string[] SplitTextWithTransfers(double textWidth, string lines, Font font)
		{
			var result = new List<string>();
			foreach (var line in lines.Split('\r'))
			{
				var rest = line;
				while (rest.Length > 0)
				{
					if (GetMultilineBlockSize(rest, font).X - 0.1 < textWidth)
					{
						result.Add(rest);
						break;
					}
					// Binary search for the longest fitting prefix; at least one character is
					// always taken, so the loop advances.
					var i0 = 1;
					var i1 = rest.Length;
					while (i0 < i1)
					{
						// Rounding up keeps i2 above i0, so each step shrinks the range.
						var i2 = (i0 + i1 + 1) / 2;
						if (GetMultilineBlockSize(rest.Substring(0, i2), font).X - 0.1 < textWidth)
						{
							i0 = i2;
						}
						else
						{
							i1 = i2 - 1;
						}
					}
					// The break moves back to the last space inside the prefix, unless the cut
					// already falls on a space.
					var k = rest.Substring(0, i0).LastIndexOf(' ');
					// The whole rest failed the same test, so i0 is below rest.Length and rest[i0]
					// exists. A space at index 0 is never used as a break.
					if (k > 0 && k != i0 - 1 && rest[i0] != ' ')
					{
						i0 = k;
					}
					result.Add(rest.Substring(0, i0));
					// Spaces at the break are dropped so the next line does not start with them.
					rest = rest.Substring(i0).TrimStart(' ');
				}
			}
			return result.ToArray();
		}
	}
}
