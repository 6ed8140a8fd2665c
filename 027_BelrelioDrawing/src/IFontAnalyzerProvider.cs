/*
 * Measures multiline text in a font, with or without bounds, and splits text into a string array
 * for a given width.
 */
using Belrelio;

namespace Belrelio.Drawing
{
    public interface IFontAnalyzerProvider
    {
        Vector2D GetMultilineBlockSize(Vector2D boundsSize, string lines, Font font);
        Vector2D GetMultilineBlockSize(string lines, Font font);
        string[] SplitTextWithTransfers(double textWidth, string lines, Font font);
    }
}
