using System;
using System.Globalization;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Layout;
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

/// <summary>
/// The resources that PagePropertiesPane's InitializeComponent puts under "ColorToBrushConverter",
/// "paperSizeGalleryTemplate", "lonc" and "XamlColorConverter", and its orientation entries.
/// </summary>
public partial class PagePropertiesPane : UserControl {
    /// <summary>
    /// The pane's row label and expanded section, which ShapePropertiesPane lays out its rows with.
    /// </summary>
    internal static TextBlock CreateRowLabel(string textPath, string fallback, int row) => CreateLabel(textPath, fallback, row);

    internal static Expander CreateExpandedSection(string headerPath, string fallback) => CreateExpander(headerPath, fallback);

    private static object CreateColorToBrushConverter() {
        return new ColorToBrushConverter();
    }

    private static object CreatePaperSizeGalleryTemplate() {
        return new FuncDataTemplate<PaperSize>((size, _) => new TextBlock {
            Text = size?.Name,
            Margin = new Avalonia.Thickness(4, 2)
        });
    }

    private static object CreateLoncResource() {
        return new LocalizeOrientationNameConverter();
    }

    private static object CreateXamlColorConverter() {
        return new XamlColorConverter();
    }

    /// <summary>
    /// An orientation entry: its localized name.
    /// </summary>
    private static Control CreateOrientationItem() {
        var text = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
        text.Bind(TextBlock.TextProperty, new Binding(".") { Converter = new LocalizeOrientationNameConverter() });
        return text;
    }

    /// <summary>
    /// Both ways between the drawing's colour and Avalonia's.
    /// </summary>
    private class XamlColorConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return value is Belrelio.Color c ? c.AsXamlColor() : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return value is Avalonia.Media.Color c ? c.FromXamlColor() : value;
        }
    }
}
