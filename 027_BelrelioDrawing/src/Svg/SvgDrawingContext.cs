/*
 * Writes drawing elements as SVG straight to an XmlWriter. Each DrawingContextBase override emits
 * one shape, and its style comes from the fill and pen. Gradient fills are referenced by numbered
 * URLs and collected while an element draws; EndElementDraw then writes them into a defs block.
 * DrawAll brackets each non-composite element with StartElementDraw and EndElementDraw. Transform
 * and opacity pushes open a g element that only OwnPop closes.
 */
#region Using Directives

using System.Collections.Generic;
using System.Text;
using System.Xml;


#endregion

namespace Belrelio.Drawing.Svg {
	public class SvgDrawingContext : DrawingContextBase {
		private readonly XmlWriter xmlWriter;
		private readonly SvgDrawingContextImageMode imageMode;
		private readonly IImageAnalyzerService imageAnalyzerService;
		private readonly IFontAnalyzerService fontAnalyzerService;
		private readonly IExportImageService exportImageService;
		private readonly List<FillPattern> fillPatterns;
		/// <summary>
		/// Next number given to a gradient written into defs; it keeps counting across elements so
		/// that numbers stay distinct.
		/// </summary>
		private int fillNumber;
		/// <summary>
		/// Number for the next gradient reference in the current element, reset to fillNumber by
		/// StartElementDraw.
		/// </summary>
		private int currentFillNumber;

		public List<System.Tuple<ImageData, string>> ImageNames {
			get;
			set;
		}

		#region Constructor

		public SvgDrawingContext(XmlWriter xmlWriter,
		                         IImageAnalyzerService imageAnalyzerService,
		                         IFontAnalyzerService fontAnalyzerService,
		                         IExportImageService exportImageService,
		                         SvgDrawingContextImageMode imageMode = SvgDrawingContextImageMode.EmbeddedImages) {
			this.xmlWriter = xmlWriter;
			this.imageAnalyzerService = imageAnalyzerService;
			this.fontAnalyzerService = fontAnalyzerService;
			this.exportImageService = exportImageService;
			this.imageMode = imageMode;
			fillPatterns = new List<FillPattern>();
			ImageNames = new List<System.Tuple<ImageData, string>>();
		}

		#endregion

		public void StartElementDraw() {
			fillPatterns.Clear();
			currentFillNumber = fillNumber;
		}

		public void EndElementDraw() {
			if (fillPatterns.Count == 0)
				return;

			xmlWriter.WriteStartElement("defs");
			// Numbers are handed out in the same order as the references. For example, an element
			// that started at 3 and used two gradients referenced 3 and 4, writes them as 3 and 4,
			// and leaves fillNumber at 5.
			foreach(FillPattern fill in fillPatterns)
				SvgFillPatternWriter.Write(xmlWriter, fill, fillNumber++);
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// A composite is not drawn here, only walked; its Start/End pair writes nothing because no
		/// fills were collected. Each leaf's defs block comes right after the leaf.
		/// </summary>
		public void DrawAll(IDrawingElement root) {
			StartElementDraw();
			if (!(root is ICompositeDrawingElement))
				root.Draw(this);
			EndElementDraw();
			ICompositeDrawingElement groupElement = root as ICompositeDrawingElement;
			if (groupElement != null) {
				foreach(IDrawingElement element in groupElement.Elements) {
					DrawAll(element);
				}
			}
		}

		/// <summary>
		/// Uses a dot separator and at most four decimals, whatever the machine culture, as SVG
		/// requires: 1.23456 gives "1.2346" and 2.0 gives "2".
		/// </summary>
		public static string GetFormatDouble(double value) {
			System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("");
			culture.NumberFormat.NumberDecimalSeparator = ".";
			return string.Format(culture, "{0:0.####}", value);
		}


		/// <summary>
		/// Returns "name:value;", or an empty string when value is empty or equals defaultValue, so
		/// that the property is left out.
		/// </summary>
		private string GetWrapper(string localName, string value, string defaultValue = "") {
			if (!string.IsNullOrEmpty(value) && value != defaultValue) {
				return string.Format("{0}:{1};", localName, value);
			}
			return "";
		}

		/// <summary>
		/// A gradient's URL holds the NumberPatter placeholder. The fill is then queued for defs,
		/// and the placeholder is replaced by currentFillNumber, which advances; each gradient call
		/// therefore uses up one number.
		/// </summary>
		private string GetFormatFill(FillPattern fill) {
			if (fill == null)
				return "none";
			string formatedString = SvgFillPatternConverter.ConvertToString(fill);
			if (formatedString.Contains(SvgFillPatternConverter.NumberPatter)) {
				fillPatterns.Add(fill);
				return formatedString.Replace(SvgFillPatternConverter.NumberPatter, (currentFillNumber++).ToString());
			}
			return formatedString;

		}

		/// <summary>
		/// Only solid colors give an opacity, taken from the alpha byte: A = 128 gives "0.502".
		/// Other fills and null give an empty string.
		/// </summary>
		private string GetFormatFillOpacity(FillPattern fill) {
			SolidFill solidFill = fill as SolidFill;
			if (solidFill != null)
				return GetFormatDouble(MathUtilities.Clamp((double)solidFill.Color.A / 255, 0, 1));
			return "";
		}

		/// <summary>
		/// A dash array {4, 2} gives "4,2"; a null array gives an empty string, so no dasharray is
		/// written.
		/// </summary>
		private string GetFormatLinePattern(LinePattern line) {
			System.Windows.Media.DoubleCollection array = line.GetStrokeDashArray();
			if (array == null)
				return "";
			StringBuilder sb = new StringBuilder();
			for(int i = 0; i < array.Count; i++) {
				if (i != 0)
					sb.Append(',');
				sb.Append(GetFormatDouble(array[i]));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Arguments are evaluated left to right, so a gradient fill is numbered before a gradient
		/// stroke. An opaque red fill with a 2-wide opaque black pen and no dashes gives
		/// "fill:rgb(255,0,0);stroke-width:2;stroke:rgb(0,0,0);", because both opacities match
		/// their default.
		/// </summary>
		private string GetFormatStyle(FillPattern fill, Pen pen) {
			return string.Format("{0}{1}{2}{3}{4}{5}",
			                     GetWrapper("fill", GetFormatFill(fill)),
			                     GetWrapper("fill-opacity", GetFormatFillOpacity(fill), "1"),
			                     GetWrapper("stroke-width", GetFormatDouble(pen.StrokeWidth)),
			                     GetWrapper("stroke-opacity", GetFormatFillOpacity(pen.Stroke), "1"),
			                     GetWrapper("stroke", GetFormatFill(pen.Stroke)),
			                     GetWrapper("stroke-dasharray", GetFormatLinePattern(pen.StrokePattern))
			    );
		}

		/// <summary>
		/// (0,0) and (10,5.5) give "0,0 10,5.5"; the trim drops the trailing space, and no points
		/// give an empty string.
		/// </summary>
		private string GetFormatPoints(IEnumerable<Vector2D> points) {
			StringBuilder sb = new StringBuilder();
			foreach(Vector2D point in points) {
				sb.Append(GetFormatDouble(point.X));
				sb.Append(',');
				sb.Append(GetFormatDouble(point.Y));
				sb.Append(' ');
			}
			return sb.ToString().Trim();
		}

		private void WriteAttributeString(string localName, double value) {
			xmlWriter.WriteAttributeString(localName, GetFormatDouble(value));
		}

		private void WriteAttributeString(string localName, string value) {
			xmlWriter.WriteAttributeString(localName, value);
		}

		private void WritePosition(Vector2D location, Vector2D size) {
			WriteAttributeString("x", location.X);
			WriteAttributeString("y", location.Y);
			WriteAttributeString("width", size.X);
			WriteAttributeString("height", size.Y);
		}

		private void WriteStyle(FillPattern fill, Pen pen) {
			WriteAttributeString("style", GetFormatStyle(fill, pen));
		}

		private void WriteCornerRadius(double cornerRadius) {
			WriteAttributeString("rx", cornerRadius);
			WriteAttributeString("ry", cornerRadius);
		}

		private void WriteTransform(string transform) {
			if (!string.IsNullOrEmpty(transform))
				WriteAttributeString("transform", transform);
		}

		private void WriteFontProperties(Font font, FillPattern textFill) {
			WriteAttributeString("font-family", font.FontFamily);
			WriteAttributeString("font-size", font.FontSize);
			if (font.IsBold)
				WriteAttributeString("font-weight", "bold");
			if (font.IsItalic)
				WriteAttributeString("font-style", "italic");
			WriteAttributeString("fill", GetFormatFill(textFill));
		}

		/// <summary>
		/// x is the block's left edge, midpoint or right edge, matching the anchor; any other value
		/// writes neither attribute.
		/// </summary>
		private void WriteFontHorizontalProperties(TextAlign textAlign, double left, double right) {
			switch(textAlign) {
				case TextAlign.Left:
					WriteAttributeString("x", left);
					WriteAttributeString("text-anchor", "start");
					break;
				case TextAlign.Center:
					WriteAttributeString("x", (left + right) / 2);
					WriteAttributeString("text-anchor", "middle");
					break;
				case TextAlign.Right:
					WriteAttributeString("x", right);
					WriteAttributeString("text-anchor", "end");
					break;
			}
		}

		#region Implementation of DrawingContextBase

		protected override void OwnDrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen) {
			xmlWriter.WriteStartElement("rect");
			WritePosition(location, size);
			WriteStyle(fill, pen);
			WriteCornerRadius(cornerRadius);
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// SVG wants a center and radii: Location (0,0) with Size (20,10) gives cx 10, cy 5, rx 10
		/// and ry 5.
		/// </summary>
		protected override void OwnDrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen) {
			xmlWriter.WriteStartElement("ellipse");
			WriteAttributeString("cx", location.X + size.X / 2);
			WriteAttributeString("cy", location.Y + size.Y / 2);
			WriteAttributeString("rx", size.X / 2);
			WriteAttributeString("ry", size.Y / 2);
			WriteStyle(fill, pen);
			xmlWriter.WriteEndElement();
		}

		protected override void OwnDrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen) {
			xmlWriter.WriteStartElement("line");
			WriteAttributeString("x1", startPoint.X);
			WriteAttributeString("y1", startPoint.Y);
			WriteAttributeString("x2", endPoint.X);
			WriteAttributeString("y2", endPoint.Y);
			WriteStyle(null, pen);
			xmlWriter.WriteEndElement();
		}

		protected override void OwnDrawPolygon(IEnumerable<Vector2D> points, FillPattern fill, Pen pen) {
			xmlWriter.WriteStartElement("polygon");
			WriteAttributeString("points", GetFormatPoints(points));
			WriteStyle(fill, pen);
			xmlWriter.WriteEndElement();
		}

		protected override void OwnDrawPolyline(IEnumerable<Vector2D> points, Pen pen) {
			xmlWriter.WriteStartElement("polyline");
			WriteAttributeString("points", GetFormatPoints(points));
			WriteStyle(null, pen);
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Style sits on the wrapping g. The shapes SvgGeometryBuilder writes inside it carry no
		/// fill or stroke color, so they take those from the g.
		/// </summary>
		protected override void OwnDrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen) {
			xmlWriter.WriteStartElement("g");
			WriteStyle(fill, pen);
			SvgGeometryBuilder.BuildGeometry(xmlWriter, geometry);
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// width and height are the size the analyzer reports, and the transform scales that to the
		/// target size. A near-zero dimension gives a scale of 0 rather than a division.
		/// </summary>
		protected override void OwnDrawImage(ImageData image, Vector2D location, Vector2D size, PictureScaleMode mode) {
			xmlWriter.WriteStartElement("image");

			Vector2D imageSize = imageAnalyzerService.GetImageSize(image);
			WriteAttributeString("width", imageSize.X);
			WriteAttributeString("height", imageSize.Y);
			double scaleX = System.Math.Abs(imageSize.X) > 1e-09 ? size.X / imageSize.X : 0;
			double scaleY = System.Math.Abs(imageSize.Y) > 1e-09 ? size.Y / imageSize.Y : 0;

			// Uniform takes the smaller scale and centers the image: a 200x100 image in a 100x100
			// box at (0,0) gives scales 0.5 and 1, hence translate(0,25)scale(0.5,0.5). Otherwise
			// each axis stretches separately.
			if (mode == PictureScaleMode.Uniform) {
				double scale = System.Math.Min(scaleX, scaleY);
				Vector2D pos = location + size / 2 - imageSize * scale / 2;
				WriteTransform(string.Format("translate({0},{1})scale({2},{3})", GetFormatDouble(pos.X), GetFormatDouble(pos.Y), 
					GetFormatDouble(scale), GetFormatDouble(scale)));
			} else
				WriteTransform(string.Format("translate({0},{1})scale({2},{3})", GetFormatDouble(location.X), GetFormatDouble(location.Y), 
					GetFormatDouble(scaleX), GetFormatDouble(scaleY)));


			// Embedded mode inlines the bytes as a base64 data URI labelled PNG; otherwise the
			// href is whatever SaveImage returns.
			if (imageMode == SvgDrawingContextImageMode.EmbeddedImages) {
				string imageStr = System.Convert.ToBase64String(image.ImageStream);
				xmlWriter.WriteAttributeString("xlink", "href", null, "data:image/png;base64," + imageStr);
			} else
				xmlWriter.WriteAttributeString("xlink", "href", null, exportImageService.SaveImage(image));

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// The background rect is the text block grown by one unit on each side and drawn with a
		/// transparent pen. Each wrapped line then gets its own text element.
		/// </summary>
		private void InnerDrawText(string text, Vector2D textLocation, Vector2D textSize, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground) {
			xmlWriter.WriteStartElement("rect");
			WriteStyle(textBackground, Pen.Transparent);
			Vector2D delta = new Vector2D(1, 1);
			WritePosition(textLocation - delta, textSize + delta * 2);
			xmlWriter.WriteEndElement();

			string[] transferredString = fontAnalyzerService.SplitTextWithTransfers(textSize.X, text, font);
			// Lines share the height equally, and each y sits 0.85 of a line below that line's
			// top: a height of 30 with two lines gives top + 12.75 and top + 27.75.
			double fontHeight = textSize.Y / transferredString.Length;

			for(int i = 0; i < transferredString.Length; i++) {
				string line = transferredString[i];
				xmlWriter.WriteStartElement("text");
				WriteAttributeString("y", textLocation.Y + (i + 0.85) * fontHeight);
				WriteFontProperties(font, textFill);
				WriteFontHorizontalProperties(textAlign, textLocation.X, textLocation.X + textSize.X);
				xmlWriter.WriteString(line);
				xmlWriter.WriteEndElement();
			}
		}

		protected override void OwnDrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground) {
			if (text == "")
				return;

			bounds = bounds.GetPositiveRectangle();
			// The joined lines are only measured; InnerDrawText gets the original text and wraps
			// it again to the measured width.
			string newText = string.Join("\r", fontAnalyzerService.SplitTextWithTransfers(bounds.Width, text, font));
			Vector2D textSize = fontAnalyzerService.GetMultilineBlockSize(bounds.Size, newText, font);
			Vector2D textPosition;
			textPosition = new Vector2D();
			// With Top 10, Bottom 110 and a block height of 20, Top gives y 10, Middle gives 50
			// and Bottom gives 90; x works the same way.
			switch(vAlign) {
				case VAlign.Top:
					textPosition.Y = bounds.Top;
					break;
				case VAlign.Middle:
					textPosition.Y = bounds.CenterY - textSize.Y / 2;
					break;
				case VAlign.Bottom:
					textPosition.Y = bounds.Bottom - textSize.Y;
					break;
			}

			switch(textAlign) {
				case TextAlign.Left:
					textPosition.X = bounds.Left;
					break;
				case TextAlign.Center:
					textPosition.X = bounds.CenterX - textSize.X / 2;
					break;
				case TextAlign.Right:
					textPosition.X = bounds.Right - textSize.X;
					break;
			}
			InnerDrawText(text, textPosition, textSize, textAlign, font, textFill, textBackground);
		}

		protected override void OwnDrawText(string text, Vector2D position, Vector2D textPivot, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground) {
			if (text == "")
				return;

			Vector2D size = fontAnalyzerService.GetMultilineBlockSize(text, font);
			// A 40x10 block with pivot (0.5, 1) at position (100,100) starts at (80,90), so the
			// pivot picks which point of the block sits at position.
			Vector2D textPosition = position - size.MultiplyComponents(textPivot);

			InnerDrawText(text, textPosition, size, textAlign, font, textFill, textBackground);
		}

		protected override object OwnDrawDirect(System.Func<object> objectToInsert) {
			return null;
		}

		/// <summary>
		/// The g stays open until OwnPop, so pushes and pops must pair up. The arguments follow
		/// SVG's matrix(a,b,c,d,e,f): x' = M00*x + M01*y + M02 and y' = M10*x + M11*y + M12.
		/// </summary>
		protected override void OwnPushTransform(AffineTransform transform) {
			xmlWriter.WriteStartElement("g");
			string strTransform = string.Format("matrix({0},{1},{2},{3},{4},{5})",
			                                    GetFormatDouble(transform.M00),
			                                    GetFormatDouble(transform.M10),
			                                    GetFormatDouble(transform.M01),
			                                    GetFormatDouble(transform.M11),
			                                    GetFormatDouble(transform.M02),
			                                    GetFormatDouble(transform.M12)
			    );
			WriteAttributeString("transform", strTransform);
		}

		protected override void OwnPushOpacity(double opacity) {
			xmlWriter.WriteStartElement("g");
			WriteAttributeString("opacity", opacity);
		}

		protected override void OwnPop() {
			xmlWriter.WriteEndElement();
		}

		#endregion
	}
}
