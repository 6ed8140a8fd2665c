/*
 * Element font settings: family, size, and bold, italic, underline and strike-through flags.
 */
namespace Belrelio.Drawing;

public interface ISupportText
{
    string FontFamily { get; set; }
    double FontSize { get; set; }
    bool IsBold { get; set; }
    bool IsItalic { get; set; }
    bool IsUnderline { get; set; }
    bool IsStrikeThrough { get; set; }
}
