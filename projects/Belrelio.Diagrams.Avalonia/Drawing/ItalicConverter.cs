using Avalonia.Media;

namespace Belrelio.Drawing;

/// <summary>
/// One-way binding from a bool to a font style.
/// </summary>
public class ItalicConverter : ValueConverter<FontStyle, bool>
{
    public override FontStyle Convert(bool value)
    {
        return value ? FontStyle.Italic : FontStyle.Normal;
    }
}
