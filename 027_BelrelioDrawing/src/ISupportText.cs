/*
 * Font family, size, bold and italic, which DrawingExtensions.GetFont turns into a Font.
 */
namespace Belrelio.Drawing
{
    public interface ISupportText
    {
        string FontFamily { get; set; }
        double FontSize { get; set; }
        bool IsBold { get; set; }
        bool IsItalic { get; set; }
    }
}
