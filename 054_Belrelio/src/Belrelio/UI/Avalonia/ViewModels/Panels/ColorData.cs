using Avalonia.Media;

namespace Belrelio.UI.Avalonia.ViewModels.Panels;

/// <summary>
/// One named color of a theme, as listed by the theme panel.
/// </summary>
public class ColorData
{
    public ColorData(string colorName, Color color)
    {
        ColorName = colorName;
        Color = color;
    }

    public string ColorName { get; }

    public Color Color { get; }
}
