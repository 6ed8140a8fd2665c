using Avalonia.Layout;

namespace Belrelio.UI.Avalonia.Converters;

/// <summary>
/// Sizes a toolbar separator from its Orientation: a vertical separator is a thin line as tall as
/// the toolbar, a horizontal one a thin line as wide. Converter gives the height, ReverseConverter
/// the width; NaN leaves that side to the layout.
/// </summary>
public class ToolbarDividerSizingConverter : ValueConverter<double, Orientation>
{
    private const double Thickness = 1;

    private readonly bool reverse;

    private ToolbarDividerSizingConverter(bool reverse)
    {
        this.reverse = reverse;
    }

    public static ToolbarDividerSizingConverter Converter { get; } = new ToolbarDividerSizingConverter(false);

    public static ToolbarDividerSizingConverter ReverseConverter { get; } = new ToolbarDividerSizingConverter(true);

    public override double Convert(Orientation value)
    {
        return (value == Orientation.Vertical) != reverse ? double.NaN : Thickness;
    }
}
