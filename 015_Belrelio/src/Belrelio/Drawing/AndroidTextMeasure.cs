/*
 * Measures and wraps text with Android paint metrics. Text is cut into lines at carriage returns,
 * with "\n" removed. SplitTextWithTransfers keeps each line that fits the width and otherwise
 * packs its words greedily, splitting a word into characters only when nothing is on the current
 * line and the word alone is too wide. GetLinesSize turns a set of lines into the widest measured
 * line by the line count times one line height. Each public method creates and disposes its own
 * paint for the font.
 */
namespace Belrelio.Drawing
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    using Android.Graphics;

    using Math = System.Math;

    /// <summary>
    /// The android text measure.
    /// </summary>
    public class AndroidTextMeasure : ITextMeasure
    {
        /// <summary>
        /// Get multiline block size
        /// </summary>
        /// <param name="boundsSize">
        /// The bounds size.
        /// </param>
        /// <param name="text">
        /// The text.
        /// </param>
        /// <param name="font">
        /// The font.
        /// </param>
        /// <returns>
        /// The <see cref="Vector2D"/>.
        /// </returns>
        public Vector2D MeasureText(string text, Font font, Vector2D boundsSize, TextFormat textFormat = null)
        {
            using (GPaint paint = GraphicsConverters.AsPaint(font))
            {
                // Only the width of boundsSize is used, to wrap the text; the height does not
                // limit the result.
                string[] items = SplitTextWithTransfers(boundsSize.X, text, font);
                return GetLinesSize(items, paint);
            }
        }

        /// <summary>
        /// Get multiline block size
        /// </summary> 
        public Vector2D MeasureText(string text, Font font, TextFormat textFormat = null)
        {
            using (GPaint paint = GraphicsConverters.AsPaint(font))
            {
                // No wrapping here; lines break only at carriage returns.
                string[] items = SplitTextToLines(text);
                return GetLinesSize(items, paint);
            }
        }

        /// <summary>
        /// Split text with transfers.
        /// </summary>
        /// <param name="textWidth">
        /// The text width.
        /// </param>
        /// <param name="text">
        /// The text.
        /// </param>
        /// <param name="font">
        /// The font.
        /// </param>
        /// <returns>
        /// The <see cref="string[]"/>.
        /// </returns>
        public string[] SplitTextWithTransfers(double textWidth, string text, Font font)
        {
            string[] result;
            using (GPaint paint = GraphicsConverters.AsPaint(font))
            {
                var list = new List<string>();
                var textLines = SplitTextToLines(text);
                for (var i = 0; i < textLines.Length; i++)
                {
                    string item = textLines[i];
                    // Measured before trimming, so a line that fits only without its trailing
                    // spaces still goes through SplitLine.
                    if (paint.MeasureText(item) <= textWidth)
                    {
                        list.Add(item.TrimEnd(' '));
                    }
                    else
                    {
                        var lines = SplitLine(item, textWidth, paint);
                        foreach (string line in lines)
                        {
                            list.Add(line.TrimEnd(' '));
                        }
                    }
                }

                result = list.ToArray();
            }

            return result;
        }

        /// <summary>
        /// Measure one line, without wrapping
        /// </summary>
        public Vector2D MeasureTextLine(string text, Font font, TextFormat textFormat = null)
        {
            using (GPaint paint = GraphicsConverters.AsPaint(font))
            {
                // Measured as one line, so even a carriage return does not split it.
                return GetLinesSize(new[] { text }, paint);
            }
        }

        /// <summary>
        /// Measure image
        /// </summary>
        public ImageSize MeasureImage(ImageData image)
        {
            return new DrawingProcessor().MeasureImage(image);
        }

        private Vector2D GetLinesSize(string[] lines, GPaint paint)
        {
            float leading = 0;
            float maxWidth = 0;
            // Every line adds Bottom - Ascent. Three lines with an ascent of -16 and a bottom of 4
            // give a height of 60, and the width is that of the widest line.
            Paint.FontMetrics fs = paint.GetFontMetrics();
            foreach (string line in lines)
            {
                float lineWidth = paint.MeasureText(line);
                if (maxWidth < lineWidth)
                {
                    maxWidth = lineWidth;
                }

                leading += fs.Bottom - fs.Ascent;
            }

            return new Vector2D(maxWidth, leading);
        }

        private string[] SplitTextToLines(string text)
        {
            // "a\r\nb" gives "a" and "b", but a lone "\n" joins lines, so "a\nb" gives "ab".
            return text.Replace("\n", string.Empty).Split('\r');
        }

        /// <summary>
        /// Sums the per-character widths of the word, starting at its position in the line.
        /// </summary>
        private float GetWordWidth(string word, float[] widths, int index)
        {
            float result = 0;
            for (int i = index; i < index + word.Length; i++)
            {
                result += widths[i];
            }

            return result;
        }

        private string[] SplitLine(string line, double textWidth, GPaint paint)
        {
            var items = new List<string>();

            // Widths are indexed by character position in the line. index tracks where the current
            // word starts.
            float[] widths = new float[line.Length];
            paint.GetTextWidths(line, widths);
            float strLength = 0;
            int index = 0;
            StringBuilder curLine = new StringBuilder();
            foreach (string word in SplitLineToWords(line))
            {
                float wordWidth = GetWordWidth(word, widths, index);
                // A word's trailing separator is part of it, so the space must fit as well.
                if (strLength + wordWidth <= textWidth)
                {
                    curLine.Append(word);
                    strLength += wordWidth;
                    index += word.Length;
                }
                else if (strLength > 0)
                {
                    // The current line is full. It is emitted and a new line starts with this
                    // word, whose width becomes the running length even if it is wider than the
                    // limit.
                    items.Add(curLine.ToString());
                    curLine = new StringBuilder();
                    curLine.Append(word);

                    strLength = wordWidth;
                    index += word.Length;
                }
                else
                {
                    // Nothing is on the line and the word alone is too wide, so it is split by
                    // characters and the pieces are emitted directly.
                    foreach (string part in SplitWord(word, widths, index, textWidth))
                    {
                        items.Add(part);
                    }

                    index += word.Length;
                }
            }
            
            if (curLine.Length > 0)
            {
                items.Add(curLine.ToString());
            }

            return items.ToArray();
        }

        /// <summary>
        /// Packs characters greedily. With each character 10 wide and a limit of 25, "abcde" gives
        /// "ab", "cd", "e". A character wider than the limit still gets a part of its own.
        /// </summary>
        private string[] SplitWord(string word, float[] widths, int index, double textWidth)
        {
            var items = new List<string>();
            StringBuilder curLine = new StringBuilder();
            float strLength = 0;
            int partIndex = index;
            for (int iPart = 0; iPart < word.Length; iPart++)
            {
                if (strLength + widths[partIndex] <= textWidth)
                {
                    curLine.Append(word[iPart]);
                    strLength += widths[partIndex];
                }
                else
                {
                    if (strLength > 0)
                    {
                        items.Add(curLine.ToString());
                        curLine = new StringBuilder();
                        strLength = 0;
                    }

                    curLine.Append(word[iPart]);
                    strLength += widths[partIndex];
                }

                partIndex++;
            }

            if (strLength > 0)
            {
                items.Add(curLine.ToString());
            }

            return items.ToArray();
        }

        /// <summary>
        /// A separator ends a word and stays attached to it, so "ab cd" gives "ab " and "cd".
        /// char.IsSeparator matches Unicode space, line and paragraph separators.
        /// </summary>
        private string[] SplitLineToWords(string line)
        {
            var items = new List<string>();

            StringBuilder curLine = new StringBuilder();
            foreach (char c in line)
            {
                if (char.IsSeparator(c))
                {
                    curLine.Append(c);
                    items.Add(curLine.ToString());
                    curLine = new StringBuilder();
                }
                else
                {
                    curLine.Append(c);
                }

            }

            if (curLine.Length > 0)
            {
                items.Add(curLine.ToString());
            }

            return items.ToArray();
        }
    }
}
