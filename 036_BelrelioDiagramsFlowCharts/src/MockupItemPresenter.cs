/*
 * Renders one row of a UI mockup, such as a check box, radio button, combo box, numeric field,
 * search box or link, inside a rectangle. DrawComplex reads a leading marker such as "[x]" to pick
 * the kind. DrawButton then builds one or two presenters and calls Draw on each. Draw paints an
 * optional background, then the left icon, the right icon, the text, and a link underline. Icon
 * kinds reserve a square strip of side IconDelta at their end, and each leading ">" indents the
 * row by one more IconDelta.
 */
using System;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts {
	public class MockupItemPresenter {
		public MockupItemKind Kind { get; set; }
		public Vector2D Location { get; set; }
		public Vector2D Size { get; set; }
		public string Text { get; set; }
		public bool ShowBackground { get; set; }
		public FillPattern Fill { get; set; }
		public Pen Pen { get; set; }
		public VAlign VerticalAlignment { get; set; }
		public TextAlign TextAlignment { get; set; }
		public Font Font { get; set; }
		public FillPattern TextFill { get; set; }
		public FillPattern TextBackground { get; set; }

		public MockupItemPresenter(
			MockupItemKind kind,
			Vector2D location,
			Vector2D size,
			string text,
			bool showBackground,
			FillPattern fill,
			Pen pen,
			VAlign verticalAlignment,
			TextAlign textAlignment,
			Font font,
			FillPattern textFill,
			FillPattern textBackground) {
			Kind = kind;
			Location = location;
			Size = size;
			Text = text;
			ShowBackground = showBackground;
			Fill = fill;
			Pen = pen;
			VerticalAlignment = verticalAlignment;
			TextAlignment = textAlignment;
			Font = font;
			TextFill = textFill;
			TextBackground = textBackground;
		}

		/// <summary>
		/// Takes every style from element, so element must not be null. Callers can then override
		/// Fill or TextAlignment in an object initializer, as DrawButton does.
		/// </summary>
		public MockupItemPresenter(
			MockupItemKind kind,
			Vector2D location,
			Vector2D size,
			string text,
			bool showBackground,
			TextBlockBase element)
			: this(
			kind,
			location,
			size,
			text,
			showBackground,
			element.Fill,
			element.GetPen(),
			element.VerticalAlignment,
			element.TextAlignment,
			element.GetFont(),
			element.TextFill,
			element.TextBackground) { }

		/// <summary>
		/// Adds one IconDelta for each leading "&gt;". It trims after each one, so "&gt; &gt; a"
		/// counts two, and it stops once the remaining width reaches zero. For example, size 100x30
		/// gives IconDelta 20, so "&gt;&gt; a" yields 40. Size 30x30 gives 15, so
		/// "&gt;&gt;&gt;&gt;" stops at 30. Text must not be null.
		/// </summary>
		private double CalcOffset() {
			var width = Size.X;
			var offsetX = 0d;
			var text = Text;
			while (text.StartsWith(">") && width > 0.000000001) {
				text = text.Substring(1).Trim();
				offsetX += IconDelta;
				width -= IconDelta;
			}
			return offsetX;
		}

		/// <summary>
		/// Order of adjustments: indentation first, then the left strip, then the right strip, then
		/// a margin of 2. For example, size 100x30, CheckBoxOn and "&gt; a" give x = 40 and width
		/// 60 before the margin.
		/// </summary>
		public Rectangle2D GetTextRectangle() {
			var textLocation = Location;
			var textSize = Size;
			var offsetX = CalcOffset();
			textLocation.X += offsetX;
			textSize.X -= offsetX;
			if (IsLeftKind(Kind)) {
				textLocation.X += IconDelta;
				textSize.X -= IconDelta;
			}
			if (IsRightKind(Kind)) {
				textSize.X -= IconDelta;
			}
			return new Margins(2).ApplyMargins(new Rectangle2D(textLocation, textSize));
		}

		public void Draw(IDrawingContext context) {
			var srcText = Text;
			// Labels and links never get the background rectangle. It is drawn first so the icons
			// and text land on top of it.
			if (this.NeedMainRect()) {
				context.DrawRectangle(
					Location,
					Size,
					0,
					GetMainFill(),
					Pen);
			}
			var text = Text;
			while (text.StartsWith(">")) {
				text = text.Substring(1).Trim();
			}
			var textRectangle = GetTextRectangle();
			DrawLeft(context, CalcOffset());
			DrawRight(context);
			context.DrawText(
				text,
				textRectangle,
				VerticalAlignment,
				TextAlignment,
				Font,
				GetTextFill(),
				FillPattern.Transparent);
			// GetTextFill has already drawn link text in blue, so DrawLink is asked only for the
			// underline.
			if (IsUnderline()) {
				DrawLink(context, textRectangle, VerticalAlignment, TextAlignment, text, Font, true);
			}
			Text = srcText;
		}

		/// <summary>
		/// The strip side is at most 20, at most half the width and at most the height. For
		/// example, 100x30 gives 20 and 30x12 gives 12.
		/// </summary>
		private double IconDelta {
			get {
				return MathUtilities.Min(20, Size.X / 2, Size.Y);
			}
		}

		protected Vector2D GetIconCenter(bool isLeft) {
			return isLeft
				? Location + new Vector2D(IconDelta / 2, Size.Y / 2)
				: Location + new Vector2D(Size.X - IconDelta / 2, Size.Y / 2);
		}

		private bool DrawLeft(IDrawingContext context, double offsetX) {
			// The icon box is 70% of the strip, centered in it and shifted by the indentation.
			// With IconDelta 20, the box is 14x14.
			var rectLocation = GetIconCenter(true)
				- new Vector2D(IconDelta, IconDelta) * 0.7 / 2 + new Vector2D(offsetX, 0);
			var rectSize = new Vector2D(IconDelta, IconDelta) * 0.7;
			// The kinds that return true must match IsLeftKind, which reserves the strip.
			// InvisibleLeftIcon draws nothing but still takes that space.
			switch (Kind) {
				case MockupItemKind.CheckBoxOff:
					DrawLeftRect(context, rectLocation, rectSize);
					return true;
				case MockupItemKind.CheckBoxOn:
					DrawLeftRect(context, rectLocation, rectSize);
					DrawLeftCheckmark(context, rectLocation, rectSize);
					return true;
                case MockupItemKind.Checkmark:
					DrawLeftCheckmark(context, rectLocation, rectSize);
                    return true;
				case MockupItemKind.RadioButtonOff:
					DrawLeftEllipse(context, rectLocation, rectSize);
					return true;
				case MockupItemKind.RadioButtonOn:
					DrawLeftEllipse(context, rectLocation, rectSize);
					DrawLeftBullet(context, rectLocation, rectSize);
					return true;
				case MockupItemKind.Bullet:
					DrawLeftBullet(context, rectLocation, rectSize);
					return true;
				case MockupItemKind.InvisibleLeftIcon:
					return true;
				default:
					return false;
			}
		}

		private void DrawLeftRect(IDrawingContext context, Vector2D location, Vector2D size) {
			context.DrawRectangle(location, size, 0, FillPattern.White, Pen);
		}

		private void DrawLeftEllipse(IDrawingContext context, Vector2D location, Vector2D size) {
			context.DrawEllipse(location, size, FillPattern.White, Pen);
		}

		private void DrawLeftCheckmark(IDrawingContext context, Vector2D location, Vector2D size) {
			// The last point has a Y factor of -0.4, so the long stroke goes past the box. The
			// stroke is twice the pen width.
			context.DrawPolyline(
				new Vector2D[] {
					location + size.MultiplyComponents(0.2, 0.2),
					location + size.MultiplyComponents(0.5, 0.8),
					location + size.MultiplyComponents(1, -0.4)
				},
				new Pen(Pen.Stroke, Pen.StrokeWidth * 2, LinePattern.Solid));
		}

		private void DrawLeftBullet(IDrawingContext context, Vector2D location, Vector2D size) {
			var center = location + size / 2;
			// The bullet is filled with the pen color, takes 40% of the box and shares its center.
			context.DrawEllipse(center - size * 0.2, size * 0.4, Pen.Stroke, Pen);
		}

		private bool DrawRight(IDrawingContext context) {
			var rectLocation = Location + new Vector2D(Size.X - IconDelta, 0);
			var rectSize = new Vector2D(IconDelta, Size.Y);
			var center = GetIconCenter(false);
			// The kinds that return true must match IsRightKind, so the text leaves room for this
			// strip.
			switch (Kind) {
				case MockupItemKind.ComboBox:
					context.DrawRectangle(rectLocation, rectSize, 0, Fill, Pen);
					DrawTriangle(context, center, IconDelta * 0.3, 1);
					return true;
				case MockupItemKind.NumericUpDown:
					context.DrawRectangle(rectLocation, rectSize, 0, Fill, Pen);
					context.DrawLine(
						rectLocation + new Vector2D(0, Size.Y / 2),
						rectLocation + new Vector2D(IconDelta, Size.Y / 2),
						Pen);
					// The arrow size is 30% of min(IconDelta, height/2). For example, 20 and a
					// height of 30 give 4.5.
					var size = MathUtilities.Min(IconDelta, Size.Y / 2) * 0.3;
					DrawTriangle(
						context,
						rectLocation + new Vector2D(IconDelta / 2, Size.Y * 0.25),
						size,
						-1);
					DrawTriangle(
						context,
						rectLocation + new Vector2D(IconDelta / 2, Size.Y * 0.75),
						size,
						1);
					return true;
				case MockupItemKind.SearchTextBox:
					DrawSearch(context, rectLocation, rectSize);
					return true;
				case MockupItemKind.InvisibleRightIcon:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Uses a square of side min(strip width, height), centered in the strip. The line runs
		/// from the square's 40% point to its 75% point, and a circle of radius 0.2 of the side is
		/// centered on the 40% end.
		/// </summary>
		private void DrawSearch(IDrawingContext context, Vector2D location, Vector2D size) {
			var center = location + size / 2;
			var iconDelta = MathUtilities.Min(size.X, Size.Y);
			size = new Vector2D(iconDelta, iconDelta);
			location = center - size / 2;
			var arrowBase = location + size.MultiplyComponents(0.4, 0.4);
			var glassCenter = location + size.MultiplyComponents(0.75, 0.75);
			var glassSize = new Vector2D(iconDelta, iconDelta) * 0.2;
			context.DrawLine(arrowBase, glassCenter, Pen);
			context.DrawEllipse(
				arrowBase - glassSize,
				glassSize * 2,
				FillPattern.White,
				Pen);
		}

		/// <summary>
		/// The vertices are (-s,-s), (s,-s) and (0,s), each multiplied by sign, so -1 flips the
		/// apex through the center.
		/// </summary>
		private void DrawTriangle(IDrawingContext context, Vector2D center, double size, int sign) {
			context.DrawPolygon(
				new Vector2D[] {
					center + new Vector2D(-size, -size) * sign,
					center + new Vector2D(size, -size) * sign,
					center + new Vector2D(0, size) * sign
				},
				Pen.Stroke,
				Pen);
		}

		private bool NeedMainRect() {
			return Kind != MockupItemKind.Label && Kind != MockupItemKind.Link && ShowBackground;
		}

		protected FillPattern GetMainFill() {
			if (Kind == MockupItemKind.TextBox || Kind == MockupItemKind.SearchTextBox) {
				return FillPattern.White;
			}
			return Fill;
		}

		protected FillPattern GetTextFill() {
			if (Kind == MockupItemKind.Link) {
				return FillPattern.Blue;
			}
			return TextFill;
		}
		
		protected bool IsUnderline() {
			return Kind == MockupItemKind.Link;
		}

		/// <summary>
		/// Tries the marker groups in order, and the first match wins. The final empty prefix
		/// matches any text, so plain text is drawn as an InvisibleLeftIcon row. Text starting with
		/// x or X is read as a checkmark.
		/// </summary>
		public static void DrawComplex(
			IDrawingContext context,
			MockupBase mockupElement,
			FillPattern fillBackground,
			string text,
			Vector2D location,
			Vector2D size) {
			if (DrawButton(context, mockupElement, fillBackground, text, location, size, MockupItemKind.CheckBoxOff, "[]", "[ ]", "[  ]")) return;
			if (DrawButton(context, mockupElement, fillBackground, text, location, size, MockupItemKind.CheckBoxOn, "[x]", "[ x ]", "[X]", "[ X ]")) return;
            if (DrawButton(context, mockupElement, fillBackground, text, location, size, MockupItemKind.Checkmark, "x", "X")) return;
			if (DrawButton(context, mockupElement, fillBackground, text, location, size, MockupItemKind.RadioButtonOff, "()", "( )", "(  )")) return;
			if (DrawButton(context, mockupElement, fillBackground, text, location, size, MockupItemKind.RadioButtonOn, "(*)", "( * )")) return;
			if (DrawButton(context, mockupElement, fillBackground, text, location, size, MockupItemKind.Bullet, "*")) return;
			if (DrawButton(context, mockupElement, fillBackground, text, location, size, MockupItemKind.InvisibleLeftIcon, "")) return;
		}

		/// <summary>
		/// After the marker, a leading "!" turns on the background and a trailing "_" adds an
		/// underline. A comma splits the text into left and right parts. For example, "[x] ! Name,
		/// Value _" gives a checked box with "Name" left-aligned and "Value" right-aligned. Returns
		/// false when no prefix matches.
		/// </summary>
		private static bool DrawButton(
			IDrawingContext context,
			MockupBase mockupElement,
			FillPattern fillBackground,
			string text,
			Vector2D location,
			Vector2D size,
			MockupItemKind kind,
			params string[] prefixes) {
			foreach (var prefix in prefixes) {
				if (text.StartsWith(prefix)) {
					text = text.Substring(prefix.Length).Trim();
					var showBackground = false;
					if (text.StartsWith("!")) {
						text = text.Substring(1).Trim();
						showBackground = true;
					}
					var underline = false;
					if (text.EndsWith("_")) {
						text = text.Substring(0, text.Length - 1).Trim();
						underline = true;
					}
					var commaIdx = text.IndexOf(',');
					// With no comma, or a comma only at the end, the row keeps one text, and a
					// trailing comma stays in it.
					if (commaIdx == -1 || commaIdx == text.Length - 1) {
						new MockupItemPresenter(
							kind,
							location,
							size,
							text,
							showBackground,
							mockupElement) { Fill = fillBackground }.Draw(context);
					} else {
						var leftText = text.Substring(0, commaIdx).Trim();
						var rightText = text.Substring(commaIdx + 1).Trim();
						new MockupItemPresenter(
							kind,
							location,
							size,
							leftText,
							showBackground,
							mockupElement) { Fill = fillBackground, TextAlignment = TextAlign.Left }.Draw(context);
						// The right-hand part is drawn over the same bounds. As an
						// InvisibleLeftIcon row it clears the icon strip and has no background.
						new MockupItemPresenter(
							MockupItemKind.InvisibleLeftIcon,
							location,
							size,
							rightText,
							false,
							mockupElement) { TextAlignment = TextAlign.Right }.Draw(context);
					}
					if (underline) {
						// The underline inset is min(width/4, 10) at each end. For example, a
						// width of 100 gives 10 and a width of 24 gives 6.
						var iconDelta = MathUtilities.Min(size.X / 4, 10);
						context.DrawLine(
							location + new Vector2D(iconDelta, size.Y),
							location + new Vector2D(size.X - iconDelta, size.Y),
							mockupElement.GetPen());
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Measures the text block and places it inside textRectangle according to the alignments.
		/// Alignments not listed keep the rectangle's corner. A blue line of width 1 then runs
		/// along the bottom of the block.
		/// </summary>
		public static void DrawLink(
			IDrawingContext context,
			Rectangle2D textRectangle,
			VAlign verticalAlignment,
			TextAlign textAlignment,
			string text,
			Font font,
			bool onlyUnderline = false) {
			if (!onlyUnderline) {
				context.DrawText(
					text,
					textRectangle,
					verticalAlignment,
					textAlignment,
					font,
					FillPattern.Blue,
					FillPattern.Transparent);
			}
			var textSize = new FontAnalyzerProvider().GetMultilineBlockSize(text, font);
			var textLocation = textRectangle.Location;
			switch (verticalAlignment) {
				case VAlign.Middle:
					textLocation.Y = textRectangle.CenterY - textSize.Y / 2;
					break;
				case VAlign.Lower:
					textLocation.Y = textRectangle.Bottom - textSize.Y;
					break;
			}
			switch (textAlignment) {
				case TextAlign.Center:
					textLocation.X = textRectangle.CenterX - textSize.X / 2;
					break;
				case TextAlign.Right:
					textLocation.X = textRectangle.Right - textSize.X;
					break;
			}
			context.DrawLine(
				textLocation + textSize.MultiplyComponents(0, 1),
				textLocation + textSize,
				new Pen(FillPattern.Blue, 1, LinePattern.Solid));
		}

		/// <summary>
		/// Keep this list in step with the cases in DrawLeft that return true.
		/// </summary>
		public static bool IsLeftKind(MockupItemKind kind) {
			switch (kind) {
				case MockupItemKind.InvisibleLeftIcon:
				case MockupItemKind.RadioButtonOff:
				case MockupItemKind.CheckBoxOff:
				case MockupItemKind.RadioButtonOn:
				case MockupItemKind.CheckBoxOn:
                case MockupItemKind.Checkmark:
				case MockupItemKind.Bullet:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Keep this list in step with the cases in DrawRight that return true.
		/// </summary>
		public static bool IsRightKind(MockupItemKind kind) {
			switch (kind) {
				case MockupItemKind.InvisibleRightIcon:
				case MockupItemKind.ComboBox:
				case MockupItemKind.NumericUpDown:
				case MockupItemKind.SearchTextBox:
					return true;
				default:
					return false;
			}
		}
	}
}
