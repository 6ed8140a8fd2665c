/*
 * Lays out a scrolling column of two expandable sections, shape and text, each a two-column grid
 * of labels and editors built in code. Every editor binds two ways to the Value of a selection
 * property under DocumentModel and takes its enabled state from that property's IsEnabled. The
 * fill, stroke and text colour pickers also receive the property itself as their fill source. The
 * font and size lists come from the Fonts and FontSizes collections of the inherited data context.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Media;
using Belrelio.Drawing;
using FluentAvalonia.UI.Controls;

namespace Belrelio.Diagrams;

/// <summary>
/// The right pane's shape properties tab: the selected shapes' style, fill and stroke (the pickers
/// that no other view places) and the format of their text. Each editor writes one of the
/// document's selection properties, which makes one undo step of each change.
/// </summary>
public class ShapePropertiesPane : UserControl
{
    public ShapePropertiesPane()
    {
        var panel = new StackPanel { Margin = new Thickness(0, 0, 0, 20) };
        panel.Classes.Add("UIPanel");
        Content = new ScrollViewer { Content = panel };

        // The section has four rows: style, fill, stroke and stroke width.
        var shape = CreateSection("Strings.Shape", "Shape", 4);
        var styleLabel = PagePropertiesPane.CreateRowLabel("Strings.Style", "Style", 0);
        var stylePicker = new StylePickerControl { Height = 36 };
        Place(stylePicker, 0);
        shape.grid.Children.Add(styleLabel);
        shape.grid.Children.Add(stylePicker);
        shape.grid.Children.Add(PagePropertiesPane.CreateRowLabel("Strings.Fill", "Fill", 1));
        // Rows 1 and 2 use the same picker for fill and stroke, differing only in the selection
        // property they edit.
        shape.grid.Children.Add(CreateFillPicker("DocumentModel.FillProperty", 1));
        shape.grid.Children.Add(PagePropertiesPane.CreateRowLabel("Strings.Stroke", "Stroke", 2));
        shape.grid.Children.Add(CreateFillPicker("DocumentModel.StrokeProperty", 2));
        shape.grid.Children.Add(PagePropertiesPane.CreateRowLabel("Strings.StrokeWidth", "Stroke width", 3));
        // Minimum 0 keeps the stroke width from going negative, and the format shows up to two
        // decimals, so 1.5 reads 1.5 and 2 reads 2.
        var width = new FANumberBox { SimpleNumberFormat = "0.##", Minimum = 0 };
        width.Classes.Add("Editor");
        Bind(width, FANumberBox.ValueProperty, "DocumentModel.StrokeWidthProperty");
        Place(width, 3);
        shape.grid.Children.Add(width);
        panel.Children.Add(shape.expander);

        // The section has five rows, and row 2 holds the bold, italic and underline toggles with
        // no label beside them.
        var text = CreateSection("Strings.Text", "Text", 5);
        text.grid.Children.Add(PagePropertiesPane.CreateRowLabel("Strings.Font", "Font", 0));
        var font = new ComboBox();
        font.Classes.Add("Editor");
        // The item list binds to the data context's Fonts, outside DocumentModel, while the
        // selection follows the selected shapes' font family.
        font.Bind(ItemsControl.ItemsSourceProperty, new Binding("Fonts"));
        Bind(font, SelectingItemsControl.SelectedItemProperty, "DocumentModel.FontFamilyProperty");
        Place(font, 0);
        text.grid.Children.Add(font);

        text.grid.Children.Add(PagePropertiesPane.CreateRowLabel("Strings.Size", "Size", 1));
        var size = new ComboBox();
        size.Classes.Add("Editor");
        size.Bind(ItemsControl.ItemsSourceProperty, new Binding("FontSizes"));
        Bind(size, SelectingItemsControl.SelectedItemProperty, "DocumentModel.FontSizeInPointsProperty");
        Place(size, 1);
        text.grid.Children.Add(size);

        var styles = new StackPanel { Orientation = Orientation.Horizontal };
        styles.Children.Add(CreateToggle("B", "DocumentModel.IsBoldProperty", t => t.FontWeight = FontWeight.Bold));
        styles.Children.Add(CreateToggle("I", "DocumentModel.IsItalicProperty", t => t.FontStyle = FontStyle.Italic));
        styles.Children.Add(CreateToggle("U", "DocumentModel.IsUnderlineProperty", t => t.TextDecorations = TextDecorations.Underline));
        Place(styles, 2);
        text.grid.Children.Add(styles);

        text.grid.Children.Add(PagePropertiesPane.CreateRowLabel("Strings.Alignment", "Alignment", 3));
        // The choices are fixed to left, centre and right, and they bind by value to the
        // selection's text alignment.
        var alignment = new ComboBox { ItemsSource = new[] { TextAlign.Left, TextAlign.Center, TextAlign.Right } };
        alignment.Classes.Add("Editor");
        Bind(alignment, SelectingItemsControl.SelectedItemProperty, "DocumentModel.TextAlignmentProperty");
        Place(alignment, 3);
        text.grid.Children.Add(alignment);

        text.grid.Children.Add(PagePropertiesPane.CreateRowLabel("Strings.TextColor", "Color", 4));
        text.grid.Children.Add(CreateFillPicker("DocumentModel.TextFillProperty", 4));
        panel.Children.Add(text.expander);
    }

    /// <summary>
    /// The label column sizes to its widest label and the editor column takes the rest. The rows
    /// must cover every index that Place uses, since a grid puts a row past its count into its last
    /// row.
    /// </summary>
    private static (Expander expander, Grid grid) CreateSection(string headerPath, string fallback, int rows)
    {
        var expander = PagePropertiesPane.CreateExpandedSection(headerPath, fallback);
        var grid = new Grid { ColumnDefinitions = new ColumnDefinitions("Auto,*") };
        for (int i = 0; i < rows; i++)
            grid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
        expander.Content = grid;
        return (expander, grid);
    }

    private static void Place(Control control, int row)
    {
        Grid.SetColumn(control, 1);
        Grid.SetRow(control, row);
    }

    /// <summary>
    /// The control edits the selection property's value and is enabled while a selected shape has it.
    /// </summary>
    private static void Bind(Control control, AvaloniaProperty property, string selectionProperty)
    {
        // For "DocumentModel.FillProperty" the paths become DocumentModel.FillProperty.Value,
        // edited both ways, and DocumentModel.FillProperty.IsEnabled, followed one way.
        control.Bind(property, new Binding(selectionProperty + ".Value") { Mode = BindingMode.TwoWay });
        control.Bind(IsEnabledProperty, new Binding(selectionProperty + ".IsEnabled"));
    }

    /// <summary>
    /// The picker's "More fills..." opens the fill pane on the same property.
    /// </summary>
    private static FillPickerControl CreateFillPicker(string selectionProperty, int row)
    {
        var picker = new FillPickerControl { Height = 36 };
        Bind(picker, FillPickerControl.FillProperty, selectionProperty);
        // Unlike the fill itself, the fill source is the selection property object, with no .Value
        // appended.
        picker.Bind(FillPickerControl.FillSourceProperty, new Binding(selectionProperty));
        Place(picker, row);
        return picker;
    }

    private static ToggleButton CreateToggle(string letter, string selectionProperty, Action<TextBlock> style)
    {
        var face = new TextBlock { Text = letter, FontSize = 16 };
        style(face);
        var toggle = new ToggleButton { Content = face, Width = 40, Margin = new Thickness(2) };
        // The checked state is the selection property's Value, and it is written back when
        // toggled.
        Bind(toggle, ToggleButton.IsCheckedProperty, selectionProperty);
        return toggle;
    }
}
