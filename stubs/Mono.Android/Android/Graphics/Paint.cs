// Stand-in for Android's android.graphics.Paint (Mono.Android's Android.Graphics.Paint with its Style, Cap,
// Align, FontMetrics, FontMetricsInt, and the PaintFlags and PaintHinting enums): called members only, handed on to
// SkiaSharp's SKPaint (colour, stroke, shader, path effect) and SKFont (typeface, size, text measuring).
using System;
using SkiaSharp;

namespace Android.Graphics
{
    [Flags]
    public enum PaintFlags
    {
        AntiAlias = 1,
    }

    public enum PaintHinting
    {
        Off = 0,
        On = 1,
    }

    /// <summary>
    /// How to draw a shape, text or bitmap: colour, stroke, shader, path effect and text settings.
    /// </summary>
    public class Paint
    {
        public enum Style { Fill, Stroke, FillAndStroke }

        public enum Cap { Butt, Round }

        public enum Align { Left, Right }

        /// <summary>
        /// Font distances from the baseline; the ascent is negative (above the baseline).
        /// </summary>
        public class FontMetrics : IDisposable
        {
            public float Ascent;
            public float Descent;
            public float Bottom;

            public void Dispose()
            {
            }
        }

        /// <summary>
        /// The whole-pixel font metrics; the callers read none of them.
        /// </summary>
        public class FontMetricsInt
        {
        }

        private Shader shader;
        private PathEffect pathEffect;
        private Typeface typeface;
        private Style style = Style.Fill;
        private Cap cap = Cap.Butt;

        public Paint(PaintFlags flags)
        {
            SKPaint = new SKPaint { Color = SKColors.Black, IsAntialias = (flags & PaintFlags.AntiAlias) != 0 };
            SKFont = new SKFont(SKTypeface.Default, 12);
        }

        /// <summary>
        /// The SkiaSharp paint that canvases draw with.
        /// </summary>
        internal SKPaint SKPaint { get; private set; }

        /// <summary>
        /// The SkiaSharp font that canvases draw and measure text with.
        /// </summary>
        internal SKFont SKFont { get; private set; }

        public Color Color
        {
            get { return new Color((int)(uint)SKPaint.Color); }
            set { SKPaint.Color = new SKColor((uint)value.ToArgb()); }
        }

        /// <summary>
        /// The alpha of the colour, 0 to 255; setting it keeps the colour's RGB.
        /// </summary>
        public int Alpha
        {
            get { return SKPaint.Color.Alpha; }
            set { SKPaint.Color = SKPaint.Color.WithAlpha((byte)Math.Max(0, Math.Min(255, value))); }
        }

        public Style GetStyle()
        {
            return style;
        }

        public void SetStyle(Style style)
        {
            this.style = style;
            SKPaint.Style = style == Style.Fill ? SKPaintStyle.Fill : style == Style.Stroke ? SKPaintStyle.Stroke : SKPaintStyle.StrokeAndFill;
        }

        public float StrokeWidth
        {
            get { return SKPaint.StrokeWidth; }
            set { SKPaint.StrokeWidth = value; }
        }

        public Cap StrokeCap
        {
            get { return cap; }
            set
            {
                cap = value;
                SKPaint.StrokeCap = value == Cap.Round ? SKStrokeCap.Round : SKStrokeCap.Butt;
            }
        }

        public Shader Shader
        {
            get { return shader; }
        }

        public Shader SetShader(Shader shader)
        {
            this.shader = shader;
            SKPaint.Shader = shader == null ? null : shader.SKShader;
            return shader;
        }

        public PathEffect PathEffect
        {
            get { return pathEffect; }
        }

        public PathEffect SetPathEffect(PathEffect effect)
        {
            pathEffect = effect;
            SKPaint.PathEffect = effect == null ? null : effect.SKPathEffect;
            return effect;
        }

        public Typeface Typeface
        {
            get { return typeface; }
        }

        /// <summary>
        /// A null typeface draws with the default one.
        /// </summary>
        public Typeface SetTypeface(Typeface typeface)
        {
            this.typeface = typeface;
            SKFont.Typeface = typeface == null ? SKTypeface.Default : typeface.SKTypeface;
            return typeface;
        }

        public float TextSize
        {
            get { return SKFont.Size; }
            set { SKFont.Size = value; }
        }

        public Align TextAlign { get; set; }

        public bool LinearText
        {
            get { return SKFont.LinearMetrics; }
            set { SKFont.LinearMetrics = value; }
        }

        public PaintHinting Hinting
        {
            get { return SKFont.Hinting == SKFontHinting.None ? PaintHinting.Off : PaintHinting.On; }
            set { SKFont.Hinting = value == PaintHinting.Off ? SKFontHinting.None : SKFontHinting.Normal; }
        }

        public float MeasureText(string text)
        {
            return string.IsNullOrEmpty(text) ? 0 : SKFont.MeasureText(text, SKPaint);
        }

        /// <summary>
        /// Writes the advance of each character into widths and returns the count written.
        /// </summary>
        public int GetTextWidths(string text, float[] widths)
        {
            if (string.IsNullOrEmpty(text))
            {
                return 0;
            }

            int count = 0;
            for (int i = 0; i < text.Length && i < widths.Length; i++)
            {
                // Each half of a surrogate pair shares the pair's advance, the first one holding it.
                if (char.IsLowSurrogate(text[i]) && i > 0)
                {
                    widths[i] = 0;
                }
                else
                {
                    int len = char.IsHighSurrogate(text[i]) && i + 1 < text.Length ? 2 : 1;
                    widths[i] = SKFont.MeasureText(text.Substring(i, len), SKPaint);
                }

                count++;
            }

            return count;
        }

        public FontMetrics GetFontMetrics()
        {
            SKFontMetrics m = SKFont.Metrics;
            return new FontMetrics { Ascent = m.Ascent, Descent = m.Descent, Bottom = m.Bottom };
        }

        public FontMetricsInt GetFontMetricsInt()
        {
            return new FontMetricsInt();
        }

        /// <summary>
        /// The outline of text[start..end) with its baseline origin at (x, y), put into path.
        /// </summary>
        public void GetTextPath(string text, int start, int end, float x, float y, Path path)
        {
            using (SKPath textPath = SKFont.GetTextPath(text.Substring(start, end - start), new SKPoint(x, y)))
            {
                path.SKPath.AddPath(textPath);
            }
        }
    }
}
