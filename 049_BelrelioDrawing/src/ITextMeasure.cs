namespace Belrelio.Drawing;

/// <summary>
/// Measures text and images. The size overload wraps text to the given area.
/// </summary>
public interface ITextMeasure
{
    Vector2D MeasureText(string text, Font font, TextFormat textFormat = default);
    Vector2D MeasureText(string text, Font font, Vector2D size, TextFormat textFormat = default);
    /// <summary>
    /// Size of one line of text, without wrapping or line breaks.
    /// </summary>
    Vector2D MeasureTextLine(string text, Font font, TextFormat textFormat = default);
    ImageSize MeasureImage(ImageData image);
}
