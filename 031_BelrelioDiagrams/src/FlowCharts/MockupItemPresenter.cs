/*
 * Draws one mockup control item inside a rectangle: an optional background box, an icon strip of
 * width IconDelta on the left (check boxes, radio buttons, checkmarks, bullets) or on the right
 * (combo box, numeric up-down, search box), and the text in the space left over. DrawComplex is
 * the static entry point: it reads marker prefixes from a cell's text, and DrawButton turns the
 * first match into one or two presenters and calls Draw on each. Leading '>' characters in Text
 * indent both icon and text by one IconDelta each, so CalcOffset, GetTextRectangle and DrawLeft
 * must agree on that offset. Markup such as '!', a trailing '_' and a comma is consumed by
 * DrawButton before any presenter is built.
 */
using Belrelio.Drawing;
using static System.Math;
using MX = Belrelio.Drawing.DrawingContextExtensions;
namespace Belrelio.Diagrams.FlowCharts {
    public class MockupItemPresenter {
        /// <summary>
        /// Left icons are drawn at this fraction of IconDelta; with IconDelta 20 the icon box is 14
        /// by 14.
        /// </summary>
        private const double COEF = 0.7;

        public MockupItemKind Kind { get; set; }
        public Vector2D Location { get; set; }
        public Vector2D Size { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// Надо ли рисовать красивый фон.
        /// </summary>
        public bool ShowBackground { get; set; } = false;
        public Drawing.FillPattern Fill { get; set; }
        public Drawing.Pen Pen { get; set; }
        public Drawing.VAlign VerticalAlignment { get; set; }
        public Drawing.TextAlign TextAlignment { get; set; }
        public Drawing.Font Font { get; set; }
        public Drawing.FillPattern TextFill { get; set; }
        public Drawing.FillPattern TextBackground { get; set; }

        public MockupItemPresenter(MockupItemKind kind, Vector2D location,
            Vector2D size, string text, bool showBackground, Drawing.FillPattern fill,
            Drawing.Pen pen, Drawing.VAlign verticalAlignment, Drawing.TextAlign textAlignment,
            Drawing.Font font, Drawing.FillPattern textFill, Drawing.FillPattern textBackground) {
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
        /// Takes fill, pen, alignments, font and text colours from the owning element, so callers
        /// give only kind, geometry and text; the object initializers in DrawButton then override
        /// Fill or TextAlignment.
        /// </summary>
        public MockupItemPresenter(MockupItemKind kind, Vector2D location,
            Vector2D size, string text, bool showBackground, TextBlockBase element) :
            this(kind, location, size, text, showBackground, element.Fill, element.GetPen(),
                element.VerticalAlignment, element.TextAlignment, element.GetFont(), 
                element.TextFill, element.TextBackground) {
        }

        /// <summary>
        /// Returns the area the text is drawn in: the item rectangle moved right by the '&gt;'
        /// indent, narrowed by one IconDelta on the side of a left or right icon, then inset by
        /// Margins(2). Example: Size (200, 30), Text "&gt;a" and kind CheckBoxOn give IconDelta 20
        /// and offset 20, so before the margins the text box starts 40 to the right and is 160
        /// wide.
        /// </summary>
        public Rectangle2D GetTextRectangle() {
            Vector2D location = Location;
            Vector2D size = Size;
            double offset = CalcOffset();
            location.X = location.X + offset;
            size.X = size.X - offset;
            if (IsLeftKind(Kind)) {
                location.X = location.X + IconDelta;
                size.X = size.X - IconDelta;
            }
            if (IsRightKind(Kind)) {
                size.X = size.X - IconDelta;
            }
            return (new Drawing.Margins(2)).ApplyMargins(new Rectangle2D(location, size));
        }

        /// <summary>
        /// Adds one IconDelta per leading '&gt;' (spaces after each are trimmed, so "&gt; &gt;a"
        /// counts two) and stops adding once the remaining width reaches zero. Example: Size.X 30
        /// and Size.Y 40 give IconDelta 15; for "&gt;&gt;&gt;a" the width goes 30, 15, 0, so the
        /// third '&gt;' adds nothing and the offset is 30.
        /// </summary>
        private double CalcOffset() {
            double actualSize = Size.X;
            double offset = 0;
            string text = Text;
            while (text.StartsWith(">")) {
                if (actualSize <= 1E-09) {
                    break;
                }
                actualSize -= IconDelta;
                text = text.Substring(1).Trim();
                offset += IconDelta;
            }
            return offset;
        }

        /// <summary>
        /// Paints back to front: background box first, then icons, then text on a transparent
        /// background so the box shows through, then the link underline. The same CalcOffset value
        /// shifts the left icon, so an indented item moves its icon along with its text.
        /// </summary>
        public void Draw(Drawing.IDrawingContext context) {
            string oldText = Text;
            if (NeedMainRect()) {
                context.DrawRectangle(Location, Size, 0, GetMainFill(), Pen);
            }
            string text = Text;
            // Spaces after a '>' are trimmed here as in CalcOffset, so "> > a" is drawn as "a".
            while (text.StartsWith(">")) {
                text = text.Substring(1).Trim();
            }
            var rect = GetTextRectangle();
            DrawLeft(context, CalcOffset());
            DrawRight(context);
            context.DrawText(text, rect, VerticalAlignment, TextAlignment,
                Font, GetTextFill(), Drawing.FillPattern.Transparent);
            // Link text is already drawn in blue through GetTextFill, so DrawLink is asked only
            // for the underline, placed from the measured size of the stripped text.
            if (IsUnderline()) {
                DrawLink(context, rect, VerticalAlignment, TextAlignment, text, Font, true);
            }
            Text = oldText;
        }

        /// <summary>
        /// Width of the icon strip: 20, capped by half the item width and by its full height.
        /// Example: Size (30, 12) gives min(20, 15, 12) = 12; a zero width or height gives 0, which
        /// removes icons and indentation.
        /// </summary>
        private double IconDelta => MathUtilities.Min(20, Size.X / 2, Size.Y);

        /// <summary>
        /// Center of the square IconDelta strip at the left or right edge, halfway down the item.
        /// </summary>
        protected Vector2D GetIconCenter(bool isLeft) {
            if (!isLeft) {
                return Location + new Vector2D(Size.X - IconDelta / 2, Size.Y / 2);
            }
            return Location + new Vector2D(IconDelta / 2, Size.Y / 2);
        }

        private bool DrawLeft(Drawing.IDrawingContext context, double offsetX) {
            // Despite its name, this is the top-left corner of the icon box: the strip center
            // moved back by half the box size, then right by the indent. The returned flag marks
            // left-icon kinds; InvisibleLeftIcon reserves the strip in GetTextRectangle but draws
            // nothing.
            Vector2D center = GetIconCenter(true) - new Vector2D(IconDelta, IconDelta) * COEF / 2 + new Vector2D(offsetX, 0);
            Vector2D size = new Vector2D(IconDelta, IconDelta) * COEF;
            switch (Kind) {
                case MockupItemKind.CheckBoxOff:
                    DrawLeftRect(context, center, size);
                    return true;
                case MockupItemKind.CheckBoxOn:
                    DrawLeftRect(context, center, size);
                    DrawLeftCheckmark(context, center, size);
                    return true;
                case MockupItemKind.Checkmark:
                    DrawLeftCheckmark(context, center, size);
                    return true;
                case MockupItemKind.RadioButtonOff:
                    DrawLeftEllipse(context, center, size);
                    return true;
                case MockupItemKind.RadioButtonOn:
                    DrawLeftEllipse(context, center, size);
                    DrawLeftBullet(context, center, size);
                    return true;
                case MockupItemKind.Bullet:
                    DrawLeftBullet(context, center, size);
                    return true;
                case MockupItemKind.InvisibleLeftIcon:
                    return true;

                default:
                    return false;
            }
        }
        private void DrawLeftRect(Drawing.IDrawingContext context, Vector2D location, Vector2D size) {
            context.DrawRectangle(location, size, 0, Drawing.FillPattern.White, Pen);
        }

        private void DrawLeftEllipse(Drawing.IDrawingContext context, Vector2D location, Vector2D size) {
            context.DrawEllipse(location, size, Drawing.FillPattern.White, Pen);
        }

        /// <summary>
        /// The three points are fractions of the icon box; the last has Y -0.4, so the tick's long
        /// stroke rises above the box top. The pen is a round-capped copy at twice the item's
        /// stroke width.
        /// </summary>
        private void DrawLeftCheckmark(Drawing.IDrawingContext context, Vector2D location, Vector2D size) {
            context.DrawPolyline(
                new Vector2D[] {
                    location + size.MultiplyComponents(0.2, 0.2),
                    location + size.MultiplyComponents(0.5, 0.8),
                    location + size.MultiplyComponents(1.0, -0.4),
                }, new Drawing.Pen(Pen.Stroke, Pen.StrokeWidth * 2, Drawing.LinePattern.Solid, 0, Drawing.StrokeCap.Round, Drawing.StrokeJoin.Round));
        }

        /// <summary>
        /// Filled dot 0.4 times the box size, centered in the box and painted with the pen's stroke
        /// colour.
        /// </summary>
        private void DrawLeftBullet(Drawing.IDrawingContext context, Vector2D location, Vector2D size) {
            Vector2D center = location + size / 2;
            context.DrawEllipse(center - size * 0.2, size * 0.4,
                Pen.Stroke, Pen);
        }

        /// <summary>
        /// The right strip is one IconDelta wide and the full item height. NumericUpDown splits it
        /// with a horizontal line and puts a sign -1 triangle at a quarter of the height and a sign
        /// 1 triangle at three quarters; their size uses the smaller of IconDelta and half the
        /// height so they fit the half cells.
        /// </summary>
        private bool DrawRight(Drawing.IDrawingContext context) {
            Vector2D location = Location + new Vector2D(Size.X - IconDelta, 0);
            Vector2D size = new Vector2D(IconDelta, Size.Y);
            Vector2D center = GetIconCenter(false);
            switch (Kind) {
                case MockupItemKind.ComboBox:
                    context.DrawRectangle(location, size, 0, Fill, Pen);
                    DrawTriangle(context, center, IconDelta * 0.3, 1);
                    return true;

                case MockupItemKind.NumericUpDown:
                    context.DrawRectangle(location, size, 0, Fill, Pen);
                    context.DrawLine(location + new Vector2D(0.0, Size.Y / 2),
                        location + new Vector2D(IconDelta, Size.Y / 2), Pen);
                    double delta = Min(IconDelta, Size.Y / 2) * 0.3;
                    DrawTriangle(context, location + new Vector2D(IconDelta / 2.0, Size.Y * 0.25), delta, -1);
                    DrawTriangle(context, location + new Vector2D(IconDelta / 2.0, Size.Y * 0.75), delta, 1);
                    return true;

                case MockupItemKind.SearchTextBox:
                    DrawSearch(context, location, size);
                    return true;

                case MockupItemKind.InvisibleRightIcon:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Squares the strip to its shorter side and centers it, then draws a handle from 0.4 to
        /// 0.75 along the diagonal and a white lens of radius 0.2 times the side around the
        /// handle's inner end; the lens comes second so its fill hides that end.
        /// </summary>
        private void DrawSearch(Drawing.IDrawingContext context, Vector2D location, Vector2D size) {
            Vector2D center = location + size / 2;
            double actualSize = Min(size.X, size.Y);
            size = new Vector2D(actualSize, actualSize);
            location = center - size / 2;
            Vector2D to = location + size.MultiplyComponents(0.4, 0.4);
            Vector2D from = location + size.MultiplyComponents(0.75, 0.75);
            Vector2D delta = new Vector2D(actualSize, actualSize) * 0.2;
            context.DrawLine(to, from, Pen);
            context.DrawEllipse(to - delta, delta * 2, Drawing.FillPattern.White, Pen);
        }

        /// <summary>
        /// Triangle around center with half-width size; sign 1 puts the apex on the +Y side and the
        /// base on the -Y side, sign -1 reflects every point through center.
        /// </summary>
        private void DrawTriangle(Drawing.IDrawingContext context, Vector2D center, double size, int sign) {
            context.DrawPolygon(
                new Vector2D[] {
                    center + new Vector2D(-size, -size) * sign,
                    center + new Vector2D(size, -size) * sign,
                    center + new Vector2D(0, size) * sign,
                }, Pen.Stroke, Pen);
        }

        /// <summary>
        /// Labels and links never get a background box, even when ShowBackground is set; other
        /// kinds get one only when it is set.
        /// </summary>
        private bool NeedMainRect() {
            return Kind != MockupItemKind.Label && Kind != MockupItemKind.Link && ShowBackground;
        }

        protected Drawing.FillPattern GetMainFill() {
            if (Kind == MockupItemKind.TextBox || Kind == MockupItemKind.SearchTextBox) {
                return Drawing.FillPattern.White;
            }
            return Fill;
        }

        protected Drawing.FillPattern GetTextFill() {
            if (Kind == MockupItemKind.Link) {
                return Drawing.FillPattern.Blue;
            }
            return TextFill;
        }

        protected bool IsUnderline() { 
            return Kind == MockupItemKind.Link;
        }

        /// <summary>
        /// Tries the marker groups in a fixed order and stops at the first that draws, so "(*)" is
        /// tried before the single "*" bullet. The last group's empty prefix matches any string, so
        /// text with no marker is still drawn, as an InvisibleLeftIcon item whose text sits beside
        /// an empty left strip.
        /// </summary>
        public static void DrawComplex(Drawing.IDrawingContext context, MockupBase mockupElement, Drawing.FillPattern fillBackground,
            string text, Vector2D location, Vector2D size) {
            if (DrawButton(context, mockupElement, fillBackground, 
                text, location, size, MockupItemKind.CheckBoxOff, "[]", "[ ]", "[  ]")) return;
            if (DrawButton(context, mockupElement, fillBackground,
                text, location, size, MockupItemKind.CheckBoxOn, "[x]", "[ x ]", "[X]", "[ X ]")) return;
            if (DrawButton(context, mockupElement, fillBackground,
                text, location, size, MockupItemKind.Checkmark, "x", "X")) return;
            if (DrawButton(context, mockupElement, fillBackground,
                text, location, size, MockupItemKind.RadioButtonOff, "()", "( )", "(  )")) return;
            if (DrawButton(context, mockupElement, fillBackground,
                text, location, size, MockupItemKind.RadioButtonOn, "(*)", "( * )")) return;
            if (DrawButton(context, mockupElement, fillBackground,
                text, location, size, MockupItemKind.Bullet, "*")) return;
            if (DrawButton(context, mockupElement, fillBackground,
                text, location, size, MockupItemKind.InvisibleLeftIcon, "")) return;
        }

        /// <summary>
        /// After a prefix matches, a leading '!' turns on the background and a trailing '_' asks
        /// for an underline; the rest splits at its first comma into a left-aligned main text and a
        /// right-aligned secondary text. Example: "[x] ! Save, Ctrl+S _" gives a CheckBoxOn with
        /// background, "Save" on the left and "Ctrl+S" on the right, underlined.
        /// </summary>
        private static bool DrawButton(Drawing.IDrawingContext context, MockupBase mockupElement, Drawing.FillPattern fillBackground,
            string text, Vector2D location, Vector2D size, MockupItemKind kind, params string[] prefixes) {
            foreach (var prefix in prefixes) {
                if (text.StartsWith(prefix)) {
                    text = text.Substring(prefix.Length).Trim();
                    bool showBackground = false;
                    if (text.StartsWith("!")) {
                        text = text.Substring(1).Trim();
                        showBackground = true;
                    }
                    bool needUnderline = false;
                    if (text.EndsWith("_")) {
                        text = text.Substring(0, text.Length - 1).Trim();
                        needUnderline = true;
                    }
                    var index = text.IndexOf(',');
                    // No comma, or a comma as the last character, draws the whole text, comma
                    // included, as one item.
                    if (index == -1 || index == text.Length - 1) {
                        var presenter = new MockupItemPresenter(kind, location,
                            size, text, showBackground, mockupElement) { Fill = fillBackground };
                        presenter.Draw(context);
                    } else {
                        string mainText = text.Substring(0, index).Trim();
                        string secondaryText = text.Substring(index + 1).Trim();
                        var presenter = new MockupItemPresenter(kind, location, size, mainText, showBackground, mockupElement) {
                            Fill = fillBackground,
                            TextAlignment = Drawing.TextAlign.Left
                        };
                        presenter.Draw(context);
                        // The secondary text uses InvisibleLeftIcon so its text box is narrowed by
                        // the left strip like a left-icon item; it has no background and keeps the
                        // element's own Fill.
                        var leftPresenter = new MockupItemPresenter(MockupItemKind.InvisibleLeftIcon, location, size, secondaryText, false, mockupElement) {
                            TextAlignment = Drawing.TextAlign.Right
                        };
                        leftPresenter.Draw(context);
                    }
                    // The underline runs along the bottom edge of the cell, inset at each end by a
                    // quarter of the width or 10, whichever is smaller.
                    if (needUnderline) {
                        double width = size.X;
                        double indent = Min(size.X / 4, 10);
                        context.DrawLine(location + new Vector2D(indent, size.Y), location + new Vector2D(width - indent, size.Y), mockupElement.GetPen());
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Finds where the measured text sits inside textRectangle under the same alignments, then
        /// draws a 1-wide blue line along its bottom edge; Top and Left alignment keep the
        /// rectangle's own corner. With onlyUnderline false the text is first drawn in blue.
        /// </summary>
        public static void DrawLink(Drawing.IDrawingContext context, Rectangle2D textRectangle, Drawing.VAlign verticalAlignment, 
            Drawing.TextAlign textAlignment, string text, Drawing.Font font, bool onlyUnderline = false) {
            if (!onlyUnderline) {
                context.DrawText(text, textRectangle, verticalAlignment, textAlignment, font, Drawing.FillPattern.Blue, Drawing.FillPattern.Transparent);
            }
            Vector2D textSize = context.MeasureText(text, font);
            Vector2D location = textRectangle.Location;
            switch (verticalAlignment) {
                case Drawing.VAlign.Center:
                    location.Y = textRectangle.CenterY - textSize.Y / 2.0;
                    break;

                case Drawing.VAlign.Bottom:
                    location.Y = textRectangle.Bottom - textSize.Y;
                    break;
            }

            switch (textAlignment) {
                case Drawing.TextAlign.Center:
                    location.X = textRectangle.CenterX - textSize.X / 2.0;
                    break;

                case Drawing.TextAlign.Right:
                    location.X = textRectangle.Right - textSize.X;
                    break;
            }
            context.DrawLine(location + textSize.MultiplyComponents(0, 1), location + textSize, new Drawing.Pen(Drawing.FillPattern.Blue, 1, Drawing.LinePattern.Solid, 0, Drawing.StrokeCap.Round, Drawing.StrokeJoin.Round));
        }

        /// <summary>
        /// Kinds that reserve the left icon strip in GetTextRectangle; IsRightKind below lists
        /// those that reserve the right one.
        /// </summary>
        public static bool IsLeftKind(MockupItemKind kind) {
            return kind == MockupItemKind.CheckBoxOff || kind == MockupItemKind.CheckBoxOn
                || kind == MockupItemKind.RadioButtonOff || kind == MockupItemKind.RadioButtonOn
                || kind == MockupItemKind.Checkmark
                || kind == MockupItemKind.Bullet
                || kind == MockupItemKind.InvisibleLeftIcon;
        }

        public static bool IsRightKind(MockupItemKind kind) {
            return kind == MockupItemKind.ComboBox || kind == MockupItemKind.NumericUpDown
                || kind == MockupItemKind.SearchTextBox || kind == MockupItemKind.InvisibleRightIcon;
        }

    }
}
