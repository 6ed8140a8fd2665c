/*
 * Measures and wraps text for drawing. Text is split into lines at carriage returns, and any line
 * wider than a given width is broken at word boundaries; a word too wide to fit is broken between
 * characters. All widths come from ITextMeasure.MeasureTextLine. SplitLine measures each character
 * once into an array, and SplitLineToWords, GetWordWidth and SplitWord walk that array with one
 * shared character offset, so words must be taken in order. GetLinesSize turns the resulting lines
 * into a block size: the widest line by the sum of line heights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Belrelio;


namespace Belrelio.Drawing
{
    /// <summary>
    /// Предоставляет расширяющие методы для текстовых метрик
    /// </summary>
    public static class TextMeasureUtilities
    {
        /// <summary>
        /// Выполняет вычисление размера фрагмента текста
        /// </summary>
        /// <param name="measure">Текстовые метрики</param>
        /// <param name="boundsSize">Границы вычислений</param>
        /// <param name="text">Текст</param>
        /// <param name="font">Шрифт</param>
        /// <returns></returns>
        public static Vector2D GetMultilineBlockSize(this ITextMeasure measure, Vector2D boundsSize, string text, Font font)
        {
            // Only boundsSize.X limits wrapping; the block may grow to any height.
            return measure.GetLinesSize(measure.SplitTextWithTransfers(boundsSize.X, text, font), font);
        }

        /// <summary>
        /// Выполняет вычисление размера многострочного текста
        /// </summary>
        /// <param name="measure">Текстовые метрики</param>
        /// <param name="text">Текст метки</param>
        /// <param name="font">Шрифт</param>
        /// <returns></returns>
        public static Vector2D GetMultilineBlockSize(this ITextMeasure measure, string text, Font font)
        {
            // Lines break only at explicit line breaks here, so a long line is never wrapped.
            return measure.GetLinesSize(SplitTextToLines(text), font);
        }

        /// <summary>
        /// Выполняет разбиение текста на подстроки по ширине
        /// </summary>
        /// <param name="measure">Поставщик текстовых метрик</param>
        /// <param name="textWidth">Ширина текста</param>
        /// <param name="text">Текст для разбиения</param>
        /// <param name="font">Шрифт</param>
        /// <returns></returns>
        public static string[] SplitTextWithTransfers(this ITextMeasure measure, double textWidth, string text, Font font)
        {
            var result = new List<string>();
            foreach (var line in SplitTextToLines(text))
            {
                if (measure.MeasureTextLine(line, font).X <= textWidth)
                {
                    // Trailing spaces are dropped, since each word carries its separator at its
                    // end.
                    result.Add(line.TrimEnd(' '));
                }
                else
                {
                    var splitedLine = SplitLine(measure, line, textWidth, font);
                    foreach (var r in splitedLine)
                    {
                        result.Add(r.TrimEnd(' '));
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Выполняет разбиение текста на подстроки по ширине
        /// </summary>
        /// <param name="measure">Поставщик текстовых метрик</param>
        /// <param name="textWidth">Ширина текста</param>
        /// <param name="text">Текст для разбиения</param>
        /// <param name="textFormat">Формат текста</param>
        /// <param name="font">Шрифт</param>
        /// <returns></returns>
        public static string[] SplitTextWithTransfers(this ITextMeasure measure, double textWidth, string text, Font font, TextFormat textFormat)
        {
            var result = new List<string>();
            foreach (var line in SplitTextToLines(text))
            {
                // The running width restarts for each line but adds up across the runs of that
                // line.
                var lineWidth = 0.0;
                foreach (var run in textFormat.Runs)
                {
                    // Bold and italic fall back to the base font when the run leaves them unset;
                    // family and size always come from the run.
                    var subFont = new Font(run.FontFamily, run.FontSize, run.IsBold ?? font.IsBold, run.IsItalic ?? font.IsItalic);
                    // Each run's StartIndex and Lenght must lie inside every line, or Substring
                    // throws.
                    var subLine = line.Substring(run.StartIndex, run.Lenght);
                    var lineSubWidth = measure.MeasureTextLine(subLine, subFont).X;
                    lineWidth += lineSubWidth;
                    if (lineWidth <= textWidth)
                    {
                        result.Add(line.TrimEnd(' '));                
                    }
                    else
                    {
                        var splitedLine = SplitLine(measure, line, textWidth, subFont);
                        foreach (var r in splitedLine)
                        {
                            result.Add(r.TrimEnd(' '));
                        }
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// For lines of sizes (40,12) and (25,12) the result is (40,24).
        /// </summary>
        public static Vector2D GetLinesSize(this ITextMeasure textMeasure, string[] lines, Font font)
        {
            var height = 0.0;
            var width = 0.0;
            foreach (var line in lines)
            {
                var sz = textMeasure.MeasureTextLine(line, font);
                if (width < sz.X)
                {
                    width = sz.X;
                }
                height += sz.Y;    
            }
            return new Vector2D(width, height);
        }

        private static string[] SplitTextToLines(string text)
        {
            // Every "\n" is removed and lines split on "\r", so "a\r\nb\r\n" gives ["a","b"]; an
            // empty string gives one empty line.
            return text.Replace("\n", "").TrimEnd('\r').Split('\r');
        }

        private static double GetWordWidth(string word, double[] widths, int index)
        {
            double width = 0.0;
            // Index is the offset of the word's first character in the line, so widths must cover
            // index..index+word.Length-1.
            for (int i = index; i < index + word.Length; i++)
            {
                width += widths[i];
            }
            return width;
        }

        private static string[] SplitLine(ITextMeasure measure, string line, double textWidth, Font font)
        {
            List<string> result = new List<string>();
            // Each character is measured once so that packing and splitting can sum widths without
            // measuring again.
            double[] widths = new double[line.Length];
            for (int i = 0; i < line.Length; i++)
            {
                if (line[i] == ' ')
                {
                    widths[i] = measure.MeasureTextLine("_", font).X;   //Пробел имеет нулевую ширину!!!!
                }
                else
                {
                    widths[i] = measure.MeasureTextLine(line[i].ToString(), font).X;
                }
            }
            double width = 0.0;
            int index = 0;
            StringBuilder sb = new StringBuilder();
            // Greedy packing: with a width of 10 and each character 3 wide, "ab cd" gives the
            // words "ab " (9) and "cd" (6); "cd" does not fit after 9, so the result is ["ab ",
            // "cd"].
            foreach (var word in SplitLineToWords(line))
            {
                var wordWidth = GetWordWidth(word, widths, index);
                if (width + wordWidth <= textWidth)
                {
                    sb.Append(word);
                    width += wordWidth;
                    index += word.Length;
                }
                else
                {
                    // A line that already holds text is closed, and the word that did not fit
                    // starts the next line.
                    if (width > 0.0)
                    {
                        result.Add(sb.ToString());
                        sb = new StringBuilder();
                        sb.Append(word);
                        width = wordWidth;
                        index += word.Length;
                    }
                    else
                    {
                        // The word is too wide for an empty line, so it is cut by characters; each
                        // piece becomes its own line and sb stays empty.
                        foreach (var sw in SplitWord(word, widths, index, textWidth))
                        {
                            result.Add(sw);
                        }
                        // The offset must advance on every branch to keep it aligned with widths
                        // for the next word.
                        index += word.Length;
                    }
                }
            }
            // Flushes the last line, which never met a word that did not fit.
            if (sb.Length > 0)
            {
                result.Add(sb.ToString());
            }
            return result.ToArray();
        }

        private static string[] SplitWord(string word, double[] widths, int index, double textWidth)
        {
            var result = new List<string>();
            StringBuilder sb = new StringBuilder();
            double width = 0.0;
            var wordIndex = index;
            for (int i = 0; i < word.Length; i++)
            {
                // widths is indexed by wordIndex, the position in the whole line, while word is
                // indexed by i.
                if (width + widths[wordIndex] <= textWidth)
                {
                    sb.Append(word[i]);
                    width += widths[wordIndex];
                }
                else
                {
                    if (width > 0.0)
                    {
                        result.Add(sb.ToString());
                        sb = new StringBuilder();
                        width = 0.0;
                    }
                    // A character that alone is wider than textWidth still starts a piece, so
                    // every character is kept; with a width of 7, "abcde" at 3 each gives
                    // ["ab","cd","e"].
                    sb.Append(word[i]);
                    width += widths[wordIndex];
                }
                wordIndex++;
            }
            if (width > 0.0)
            { 
                result.Add(sb.ToString()); 
            }
            return result.ToArray();
        }

        private static string[] SplitLineToWords(string line)
        {
            var result = new List<string>();
            var sb = new StringBuilder();
            foreach (var ch in line)
            {
                // char.IsSeparator is true for Unicode space, line and paragraph separators, so
                // tabs do not end a word; the separator stays at the end of the word it closes.
                if (char.IsSeparator(ch))
                {
                    sb.Append(ch);
                    result.Add(sb.ToString());
                    sb = new StringBuilder();
                }
                else
                {
                    sb.Append(ch);
                }
            }
            if (sb.Length > 0)
            {
                result.Add(sb.ToString());
            }
            return result.ToArray();
        }
    }
}
