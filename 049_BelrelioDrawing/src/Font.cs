namespace Belrelio.Drawing;
/// <summary>
/// Immutable font description; every value is fixed in the constructor.
/// </summary>
public class Font
{
    /// <summary>
    /// Underline and strike-through are optional and default to off; the family name is stored
    /// without any check.
    /// </summary>
    public Font(string fontFamily, double fontSize, bool isBold = false, bool isItalic = false, bool isUnderline = false, bool isStrikeThrough = false)
    {
        FontFamily = fontFamily;
        FontSize = fontSize;
        IsBold = isBold;
        IsItalic = isItalic;
        IsUnderline = isUnderline;
        IsStrikeThrough = isStrikeThrough;
    }
    /// <summary>
    /// Gets the font family.
    /// </summary>
    public string FontFamily { get; }
    /// <summary>
    /// Gets the size of the font.
    /// </summary>
    public double FontSize { get; }
    /// <summary>
    /// Gets a value indicating whether this <see cref="Font"/> is bold.
    /// </summary>
    public bool IsBold { get; }
    /// <summary>
    /// Gets a value indicating whether this <see cref="Font"/> is italic.
    /// </summary>
    public bool IsItalic { get; }
    /// <summary>
    /// Gets a value indicating whether this <see cref="Font"/> is underline.
    /// </summary>
    public bool IsUnderline { get; }
    /// <summary>
    /// Gets a value indicating whether this <see cref="Font"/> is strike through.
    /// </summary>
    public bool IsStrikeThrough { get; }
}
