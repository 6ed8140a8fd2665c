/*
 * Contract for measuring multiline text blocks in a given font and for splitting text by a width.
 */
using Belrelio.Math;

namespace Belrelio.Drawing
{
    public interface IFontAnalyzerService
    {
        Vector2D GetMultilineBlockSize(Vector2D boundsSize, string lines, Font font);
        Vector2D GetMultilineBlockSize(string lines, Font font);
        string[] SplitTextWithTransfers(double textWidth, string lines, Font font);
    }
}
