/*
 * Measures text with WPF FormattedText and splits text into lines that fit a given width.
 * SplitTextWithTransfers first breaks the input at carriage returns. For each piece it
 * binary-searches the longest prefix that Belong accepts and moves the cut back to the last space
 * where possible. It then repeats on the rest of the piece, so one input line can become several
 * output lines.
 */
using System;
using System.Globalization;

namespace Belrelio.Drawing
{
	public class FontAnalyzerProvider : IFontAnalyzerProvider
	{
		public Vector2D GetMultilineBlockSize(Vector2D boundsSize, string lines, Font font)
		{
			var typeface = new System.Windows.Media.Typeface(new System.Windows.Media.FontFamily(font.FontFamily),
				font.IsItalic ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal,
				font.IsBold ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Normal,
				System.Windows.FontStretches.Normal);
			// FormattedText with no maximum width does not wrap, so Width is the widest line and
			// Height covers every explicit line break.
			var w = new System.Windows.Media.FormattedText(lines, CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, typeface, font.FontSize,
				System.Windows.Media.Brushes.Black);
			return new Vector2D(w.Width, w.Height);
		}

		public Vector2D GetMultilineBlockSize(string lines,Font font)
		{
			var size = lines.Length * 10 * font.FontSize + 10;
			return GetMultilineBlockSize(new Vector2D(size, size), lines, font);
		}

		private bool Belong(Vector2D size, string s, Font font)
		{
			var blockSize = GetMultilineBlockSize(size, s, font);
			// The 0.1 tolerance still counts text that fits exactly, up to rounding, as fitting.
			return blockSize.X - 0.1 < size.X && blockSize.Y - 0.1 < size.Y;
		}

		public string[] SplitTextWithTransfers(double textWidth, string lines, Font font)
		{
			var result = new System.Collections.Generic.List<string>();
			var strings = lines.Split('\r');
			// The height bound is the height of the whole text, so in practice only the width
			// limits a piece.
			var size = new Vector2D(textWidth, GetMultilineBlockSize(lines.Replace("\r", ""), font).Y);
			foreach (var s1 in strings)
			{
				var s0 = s1;
				while (true)
				{
					if (s0.Length == 0)
					{
						break;
					}
					if (Belong(size, s0, font))
					{
						result.Add(s0);
						break;
					}
					// Searches lengths in [1, length] for the longest fitting prefix. Because i0
					// never drops below 1, one character wider than the limit is still emitted
					// alone, which keeps the loop moving.
					var i0 = 1;
					var i1 = s0.Length;
					while (i0 < i1)
					{
						var i2 = (i0 + i1 + 1) / 2;
						var s2 = s0.Substring(0, i2);
						if (Belong(size, s2, font))
						{
							i0 = i2;
						}
						else
						{
							i1 = i2 - 1;
						}
					}
					// Moves the cut back to the last space in the prefix unless that space is
					// first or last or the next character is a space. E.g. "ab cd" with a
					// 4-character fit finds the space at 2, emits "ab" and continues with "cd"
					// after trimming.
					var k = s0.Substring(0, i0).LastIndexOf(' ');
					if (k != -1 && k != i0 - 1 && k != 0 && s0[i0] != ' ')
					{
						i0 = k;
					}
					result.Add(s0.Substring(0, i0));
					s0 = s0.Substring(i0).TrimStart(' ');
				}
			}
			return result.ToArray();
		}
	}
}
