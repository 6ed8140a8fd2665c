/*
 * Describes a font by family name, size and bold and italic flags, all set in the constructor and
 * read when FontAnalyzerProvider measures text.
 */
namespace Belrelio.Drawing
{
	public class Font
	{
		public Font(string fontFamily, double fontSize, bool isBold, bool isItalic)
		{
			FontFamily = fontFamily;
			FontSize = fontSize;
			IsBold = isBold;
			IsItalic = isItalic;
		}

		public string FontFamily { get; private set; }
		public double FontSize { get; private set; }
		public bool IsBold { get; private set; }
		public bool IsItalic { get; private set; }
	}
}
