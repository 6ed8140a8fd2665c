using Avalonia.Controls;
using System;
using System.Linq;

namespace Belrelio.Diagrams;
public partial class ThemeEditorPane : UserControl
{
    public ThemeEditorPane()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Throws a plain Exception whenever DataContext is null or not a DesignerModel.
    /// </summary>
    public Diagrams.UI.DesignerModel Model => DataContext as Diagrams.UI.DesignerModel ?? throw new Exception();
    private void StylesListBox_SelectionChanged(object? sender, SelectionChangedEventArgs e)
    {
        if (sender is ListBox lb)
        {
            // Only ElementStyle entries pass the filter; other selected items are dropped.
            var items = lb.SelectedItems.OfType<ElementStyle>().ToArray();
            // Replace mode makes the designer's selection match the list's whole current
            // selection.
            Model.DocumentModel.SelectionService.SelectMany(items ?? [], Belrelio.Drawing.SelectionMode.Replace);
        }
    }
}
