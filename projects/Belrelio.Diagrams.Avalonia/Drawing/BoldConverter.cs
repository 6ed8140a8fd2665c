using Avalonia.Media;

namespace Belrelio.Drawing;

/// <summary>
/// One-way binding from a bool to a font weight.
/// </summary>
public class BoldConverter : ValueConverter<FontWeight, bool>
{
    public override FontWeight Convert(bool value)
    {
        return value ? FontWeight.Bold : FontWeight.Normal;
    }
}
