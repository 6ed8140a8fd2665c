using System.Collections.Generic;

using Avalonia.Media;

namespace Belrelio.UI.Avalonia.ViewModels.Panels;

/// <summary>
/// A color theme: its named colors, which the theme panel shows one editor each for.
/// </summary>
public class Theme
{
    public Dictionary<string, Color> Colors { get; } = new Dictionary<string, Color>();
}
