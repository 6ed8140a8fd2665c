/*
 * Builds, lays out and renders multi-line styled text with SkiaSharp. The constructor cuts the
 * source text into FontRuns for each format run, splits out multi-character text elements, and
 * moves glyphs the font lacks into fallback-font runs. It then groups the runs into RichLines at
 * carriage returns. Layout measures every run, places lines horizontally by TextAlign and stacks
 * them vertically by VAlign, and records TextBounds. Draw and GetTextGeometry read only those
 * stored positions and widths. Changing Size, VAlign or TextAlign re-runs Layout, and BatchUpdate
 * holds Layout back until a group of changes is done.
 */
namespace Belrelio.Drawing.Skia
{
    using Belrelio;
    using SkiaSharp;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    public class RichText
    {
        /// <summary>
        /// Filled only by the constructor; Layout afterwards rewrites each line's Position.
        /// </summary>
        List<RichLine> lines = new List<RichLine>();

        private Vector2D size;
        private VAlign vAlign;
        private TextAlign textAlign;
        /// <summary>
        /// While false, Layout returns at once; BatchUpdate clears it for the duration of its
        /// action.
        /// </summary>
        private bool needLayuot = true;

        public List<RichLine> Lines { get => lines;}

        public RichText(string text, Vector2D size, VAlign vAlign, TextAlign textAlign, TextFormat textFormat)
        {
            // The property setters below call Layout, so everything runs inside BatchUpdate and a
            // single Layout happens after the lines exist.
            BatchUpdate(() => {
                Size = size;
                VAlign = vAlign;
                TextAlign = textAlign;
                var runs = new List<FontRun>();
                using (var paint1 = new SKPaint() { IsAntialias = true })
                {
                    foreach (var run in textFormat.Runs)
                    {
                        // A "\n" is dropped and '\r' splits, so "ab\r\r" gives ["ab", "", ""].
                        // That produces "ab", a break, then a second break for the empty middle
                        // piece; the last piece adds nothing.
                        var parts = text.Substring(run.StartIndex, run.Lenght).Replace("\n", "").Split('\r');
                        for (int i = 0; i < parts.Length; i++)
                        {
                            var rn = parts[i];
                            if (rn.Length > 0)
                            {
                                // Each text element piece is passed through fallback, so every
                                // emitted run is drawable in its own font.
                                foreach (var te in SplitToTextElements(rn, GetFont(run), run.StartIndex))
                                    runs.AddRange(CheckFallback(te, paint1));
                                if (i != parts.Length - 1)
                                    runs.Add(new NewLineFontRun(GetFont(run)));
                            }
                            else if (i != parts.Length - 1)
                                runs.Add(new NewLineFontRun(GetFont(run)));
                        }
                    }
                }
                // Ordinary runs collect into the current line until a NewLineFontRun closes it. A
                // break with nothing collected, such as the second break in "a\r\rb", adds a blank
                // line holding only a NewLineFontRun, so the blank line still gets that font's
                // height. Every line therefore has at least one run, which Layout's First()/Last()
                // calls require.
                var r1 = new List<FontRun>();
                foreach (var r in runs)
                {
                    if (r is NewLineFontRun)
                    {
                        if (r1.Count > 0)
                        {
                            Lines.Add(new RichLine(r1));
                            r1 = new List<FontRun>();
                        }
                        else
                            Lines.Add(new RichLine(new List<FontRun>() { new NewLineFontRun(r.Font) }));
                    }
                    else
                    {
                        r1.Add(r);
                    }
                }

                // Runs after the last break form the final line. Text ending in a break, like
                // "a\r", gives one line with no empty trailing line.
                if (r1.Count > 0)
                    Lines.Add(new RichLine(r1));
            });
        }

        /// <summary>
        /// Static cache shared by every RichText, keyed by code point and requested font. It stores
        /// either the substitute font or the requested font itself when no match exists, so each
        /// lookup is made once.
        /// </summary>
        private static Dictionary<(int, Font), Font> fallback = new Dictionary<(int, Font), Font>();

        /// <summary>
        /// Asks the default font manager for a typeface that covers the code point, and builds a
        /// Font with that family while copying size and style flags from the requested font.
        /// </summary>
        private Font FindFont(Font font, int ch)
        {
            if (!fallback.ContainsKey((ch, font)))
            {
                var z = SKFontManager.Default.MatchCharacter(font.FontFamily, ch);
                if (z != null)
                {
                    fallback[(ch, font)] = new Font(z.FamilyName, font.FontSize,
                            font.IsBold, font.IsItalic, font.IsUnderline, font.IsStrikeThrough);

                }
                else
                    fallback[(ch, font)] = font;
            }
            return fallback[(ch, font)];
        }

        /// <summary>
        /// Skia returns glyph id 0 for characters the typeface cannot map. Text elements are walked
        /// in step with the glyph array: covered elements accumulate into one run in the original
        /// font, while each uncovered element becomes its own run in a fallback font. For "aXb"
        /// with X missing this yields "a", "X" (fallback), "b". The iterator sets the font on the
        /// paint it was given, so it must be consumed while that paint is alive, as the
        /// constructor's AddRange does.
        /// </summary>
        private IEnumerable<FontRun> CheckFallback(FontRun run, SKPaint paint)
        {
            GraphicsConverters.SetFont(paint, run.Font);
            var gl = paint.GetGlyphs(run.Text);
            var charEnum = StringInfo.GetTextElementEnumerator(run.Text);
            int i = 0;
            var sb = new StringBuilder();
            int pos = 0;
            while (charEnum.MoveNext())
            {
                if (gl[i++] != 0)
                {
                    sb.Append(charEnum.Current);
                }
                else
                {
                    if (sb.Length > 0)
                    {
                        yield return new FontRun(sb.ToString(), run.Font, run.Start + pos, sb.Length);
                        pos += sb.Length;
                        sb = new StringBuilder();
                    }
                    var current = (string)charEnum.Current;
                    // Encoding.UTF32 is little-endian, so the first four bytes are reassembled
                    // into the element's first code point. For "é" the bytes E9 00 00 00 give
                    // 0xE9.
                    var b = Encoding.UTF32.GetBytes(current);
                    yield return new FontRun(current, FindFont(run.Font, b[3] << 24 | (b[2] << 16) | (b[1] << 8) | b[0]), run.Start + pos, current.Length);
                    pos += current.Length;
                }
            }
            if (sb.Length > 0)
            {
                yield return new FontRun(sb.ToString(), run.Font, run.Start + pos, sb.Length);
            }
        }

        /// <summary>
        /// Calls Save and Restore so the optional clip to position plus Size does not leak to the
        /// caller's canvas. The passed paint is left with the last run's font and stroke width.
        /// </summary>
        public void Draw(SKCanvas canvas, SKPaint paint, Vector2D position, bool clip = true)
        {
            canvas.Save();

            if (clip)
                canvas.ClipRect(GraphicsConverters.AsSKRect(new Rectangle2D(position, Size)));
            foreach (var line in Lines)
            {
                var x = line.Position.X;
                foreach (var run in line.Runs)
                {
                    GraphicsConverters.SetFont(paint, run.Font);
                    if (run != null)
                        canvas.DrawText(run.Text, GraphicsConverters.AsSKPoint(new Vector2D(x, line.Position.Y + line.Ascent + line.Leading) + position), paint);
                    if (run.Font.IsUnderline && !(run is NewLineFontRun))
                    {
                        // Skia gives underline position as a distance below the baseline. The line
                        // spans the run's measured width, and the NewLineFontRun placeholder is
                        // skipped.
                        paint.StrokeWidth = paint.FontMetrics.UnderlineThickness ?? 0;
                        var yOffset = new Vector2D(0, (paint.FontMetrics.UnderlinePosition ?? 0) + line.Ascent + line.Leading + line.Position.Y);
                        canvas.DrawLine(GraphicsConverters.AsSKPoint(yOffset + new Vector2D(x, 0) + position), GraphicsConverters.AsSKPoint(yOffset + new Vector2D(run.Bounds.Width + x, 0) + position), paint);
                    }
                    if (run.Font.IsStrikeThrough && !(run is NewLineFontRun))
                    {
                        paint.StrokeWidth = paint.FontMetrics.StrikeoutThickness ?? 1;
                        // Skia's strikeout position is normally negative (above the baseline).
                        // Subtracting its negation places the line at baseline plus that position,
                        // with thickness 1 when the font gives none.
                        var ys = -(paint.FontMetrics.StrikeoutPosition ?? 0);
                        var yOffset = new Vector2D(0, line.Ascent + line.Leading - ys + line.Position.Y);
                        canvas.DrawLine(GraphicsConverters.AsSKPoint(yOffset + new Vector2D(x, 0) + position), GraphicsConverters.AsSKPoint(yOffset + new Vector2D(run.Bounds.Width + x, 0) + position), paint);
                    }

                    // Advance comes from the width Layout stored, so runs drawn before any Layout
                    // would all start at the same x.
                    x += run.Bounds.Width;
                }
            }
            canvas.Restore();
        }

        private IEnumerable<FontRun> SplitToTextElements(string text, Font font, int pos)
        {
            var charEnum = StringInfo.GetTextElementEnumerator(text);
            var s = new StringBuilder();
            while (charEnum.MoveNext())
            {
                string el = charEnum.GetTextElement();
                if (el.Length > 1)
                {
                    if (s.Length > 0)
                    {
                        yield return new FontRun(s.ToString(), font, pos, s.Length);
                        pos += s.Length;
                        s = new StringBuilder();
                    }
                    var s1 = el.Normalize(NormalizationForm.FormC);
                    yield return new FontRun(s1, font, pos, s1.Length);
                    pos += el.Length;
                }
                else
                {
                    s.Append(el);
                }
            }
            if (s.Length > 0)
            {
                yield return new FontRun(s.ToString(), font, pos, s.Length);
            }
        }

        /// <summary>
        /// The flag is restored in finally even if the action throws, but Layout is then skipped
        /// because the exception propagates.
        /// </summary>
        public void BatchUpdate(Action a)
        {
            try
            {
                needLayuot = false;
                a();
            }
            finally
            {
                needLayuot = true;
            }
            Layout();
        }

        /// <summary>
        /// Relayout happens only when the value actually changes.
        /// </summary>
        public Vector2D Size
        {
            get => size; set
            {
                if (size != value)
                {
                    size = value;
                    Layout();
                }
            }
        }

        /// <summary>
        /// Union of all line boxes after vertical alignment; it keeps its previous value when there
        /// are no lines.
        /// </summary>
        public Rectangle2D TextBounds { get; private set; }

        public VAlign VAlign
        {
            get => vAlign; set
            {
                if (vAlign != value)
                {
                    vAlign = value;
                    Layout();
                }
            }
        }

        /// <summary>
        /// Uses the same placement as Draw but without clipping or decorations. All run outlines
        /// are collected into one path, which is then shifted by position.
        /// </summary>
        public DrawingGeometry GetTextGeometry(Vector2D position)
        {
            using (var paint = new SKPaint() { IsAntialias = true })
            using (var textPath = new SKPath())
            {
                foreach (var line in Lines)
                {
                    var x = line.Position.X;
                    foreach (var run in line.Runs)
                    {
                        GraphicsConverters.SetFont(paint, run.Font);
                        if (run != null)
                            textPath.AddPath(paint.GetTextPath(run.Text,
                                (float)x,
                                (float)(line.Position.Y + line.Ascent + line.Leading)),
                                SKPathAddMode.Append);
                        x += run.Bounds.Width;
                    }
                }
                textPath.Transform(SKMatrix.CreateTranslation((float)position.X, (float)position.Y));
                return GraphicsConverters.AsDrawingGeometry(textPath);
            }
        }

        /// <summary>
        /// The first pass measures every run with a fresh paint and stores its bounds, metrics and
        /// glyph rectangles through SetLayout. Line width is the sum of glyph advances. A
        /// NewLineFontRun measures as a space, which gives blank lines a height.
        /// </summary>
        private void Layout()
        {
            if (needLayuot)
            {
                double height = 0;
                foreach (var line in Lines)
                {
                    double offset = 0;
                    double size = 0;
                    foreach (var run in line.Runs)
                    {
                        using (var paint = new SKPaint() { IsAntialias = true })
                        {
                            GraphicsConverters.SetFont(paint, run.Font);
                            var rects = new SKRect[run.Text.Length];
                            var widths = paint.GetGlyphWidths(run.Text, out rects);
                            if (widths.Length > 0)
                            {
                                // Left and top come from the first glyph, width is the advance
                                // sum, and height spans the lowest bottom to the highest top
                                // across glyphs.
                                var total = new Rectangle2D(rects[0].Left, rects[0].Top, widths.Sum(),
                                    rects.Max(r => r.Bottom) - rects.Min(r => r.Top));
                                run.SetLayout(total, paint.FontMetrics, rects.Select(r => GraphicsConverters.AsRectangle2D(r)).ToArray());
                                size += total.Width;
                            }
                            else
                                run.SetLayout(new Rectangle2D(), paint.FontMetrics, rects.Select(r => GraphicsConverters.AsRectangle2D(r)).ToArray());
                        }
                    }

                    switch (TextAlign)
                    {
                        case TextAlign.Left:
                            // Shifts by the first glyph's left bearing so ink starts at 0; a Left
                            // of 1.5 gives an offset of -1.5.
                            offset = 0 - line.Runs.First().Bounds.Left;
                            break;

                        case TextAlign.Center:
                            // With Size.X 100, line width 60, first left 2 and last left 4, the
                            // offset is 2 + (40 - 2 - 4) / 2 = 19.
                            offset = (0 + line.Runs.First().Bounds.Left) + 
                                (((Size.X - size) - line.Runs.First().Bounds.Left)
                                - line.Runs.Last().Bounds.Left) / 2.0;
                            break;

                        case TextAlign.Right:
                            // With Size.X 100, width 60 and last glyph left 0.5, the offset is
                            // 40.5.
                            offset = (Size.X - size) + line.Runs.Last().Rects.Last().Left;
                            break;
                    }
                    line.Position = new Vector2D(offset, height);
                    // Lines stack by ascent plus descent plus leading, before vertical alignment
                    // is applied.
                    height += line.Descent + line.Ascent + line.Leading;
                }

                var innerHeight = Lines.Sum(l => l.Ascent) + 
                    Lines.Sum(l => l.Descent) + 
                    Lines.Sum(l => l.Leading);
                double yOffset = 0;
                // The leftover space can be negative when the text is taller than Size. With
                // Size.Y 50 and inner height 30, Center gives 10 and Bottom gives 20.
                switch (vAlign)
                {
                    case VAlign.Top:
                        yOffset = 0;
                        break;
                    case VAlign.Center:
                        yOffset = 0 + (Size.Y - innerHeight) / 2.0;
                        break;
                    case VAlign.Bottom:
                        yOffset = Size.Y - innerHeight;
                        break;
                }

                // Running minimum x and y and maximum right and bottom across lines, seeded so the
                // first line sets them.
                var tl = double.MaxValue;
                var lt = double.MaxValue;
                var rb = double.MinValue;
                var bt = double.MinValue;

                foreach (var line in Lines)
                {
                    line.Position = new Vector2D(line.Position.X, line.Position.Y + yOffset);
                    tl = Math.Min(tl, line.Position.X);
                    lt = Math.Min(lt, line.Position.Y);
                    rb = Math.Max(rb, line.Runs.Sum(r => r.Bounds.Width) + line.Position.X);
                    bt = Math.Max(bt, line.Position.Y + line.Ascent + line.Descent + line.Leading);

                    // Reassigned on every line, so the value after the final line covers all of
                    // them.
                    TextBounds = new Rectangle2D(tl, lt, rb - tl, bt - lt);
                }
            }
        }

        public TextAlign TextAlign
        {
            get => textAlign; set
            {
                if (textAlign != value)
                {
                    textAlign = value;
                    Layout();
                }
            }
        }

        /// <summary>
        /// Unset style flags default to false.
        /// </summary>
        private Font GetFont(TextRun r)
        {
            return new Font(r.FontFamily, r.FontSize,
                r.IsBold.GetValueOrDefault(),
                r.IsItalic.GetValueOrDefault(),
                r.IsUnderline.GetValueOrDefault(),
                r.IsStrikeThrough.GetValueOrDefault());
        }

        public override string ToString()
        {
            return string.Join("\r\n", lines);
        }
    }

    /// <summary>
    /// Placeholder marking a line break. Its single space and zero start and length let it be
    /// measured for height, and it carries the font whose metrics a blank line uses.
    /// </summary>
    public class NewLineFontRun : FontRun
    {
        public NewLineFontRun(Font font) : base(" ", font, 0, 0)
        {
        }
    }

    /// <summary>
    /// A slice of text in one font, with its offset and length in the source text. Bounds,
    /// FontMetrics and Rects stay unset until Layout calls SetLayout.
    /// </summary>
    public class FontRun
    {
        public FontRun(string text,
            Font font,
            int start,
            int length)
        {
            Text = text;
            Font = font;
            Start = start;
            Length = length;
        }

        public string Text { get; }
        public Font Font { get; }
        public int Start { get; }
        public int Length { get; }
        public SKFontMetrics FontMetrics { get; private set; }
        public Rectangle2D Bounds { get; private set; }
        public Rectangle2D[] Rects { get; private set; }

        internal void SetLayout(Rectangle2D bounds, 
            SKFontMetrics fontMetrics, 
            Rectangle2D[] rects)
        {
            Bounds = bounds;
            FontMetrics = fontMetrics;
            Rects = rects;
        }

        public override string ToString()
        {
            return $"{Font.FontFamily}({Font.FontSize:n2}) - {Text}";
        }
    }
}
