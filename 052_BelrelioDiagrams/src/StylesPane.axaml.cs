using Belrelio.Diagrams.UI;
using Belrelio.Drawing;
using Belrelio.Drawing.UI;
using Avalonia.Controls;
using System;

namespace Belrelio.Diagrams;

public partial class StylesPane : UserControl
{
    public StylesPane()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Throws unless the DataContext is a DesignerModel.
    /// </summary>
    public DesignerModel Model => DataContext as DesignerModel ?? throw new Exception();

    private void StylesListBox_SelectionChanged(object? sender, SelectionChangedEventArgs e)
    {
        if(sender is ListBox list)
        {
            // The style name is written only while the property is enabled, so selection changes
            // then leave it untouched; a cleared selection (a theme replaces the list's styles)
            // writes none.
            if(Model.DocumentModel.StyleNameProperty.IsEnabled && list.SelectedValue is string name)
            {
                Model.DocumentModel.StyleNameProperty.Value = name;
            }
        }
    }

    private void ThemesListBox_SelectionChanged(object? sender, SelectionChangedEventArgs e)
    {
        if(sender is ListBox list)
        {
            if(list.SelectedItem is DocumentTheme theme)
            {
                Model.DocumentModel.ApplyTheme(theme);
                // Clearing the selection lets the same theme be picked again, since a second click
                // on a still-selected item raises no SelectionChanged; the resulting event has no
                // DocumentTheme item and does nothing.
                list.SelectedItem = null;
            }
        }
    }
}
