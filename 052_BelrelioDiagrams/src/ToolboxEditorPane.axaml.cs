/*
 * Avalonia code-behind for a pane: the Done button raises Close for whoever hosts the pane, a list
 * selection hides the category flyout, and Model exposes the DataContext as a DesignerModel.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Belrelio.Diagrams.UI;
using System;
using Avalonia.Styling;
using Belrelio.Drawing;
using Avalonia.VisualTree;
using Avalonia.Platform.Storage;
using Belrelio.Drawing.UI;

namespace Belrelio.Diagrams;

public partial class ToolboxEditorPane : UserControl
{
  public ToolboxEditorPane()
  {
    InitializeComponent();
  }
  /// <summary>
  /// Throws if DataContext is null or not a DesignerModel.
  /// </summary>
  public DesignerModel Model => DataContext as DesignerModel ?? throw new Exception();
  public event System.EventHandler Close;
  private async void doneButton_Click(object sender, RoutedEventArgs e)
  {
    // With no subscriber, clicking Done does nothing.
    this.Close?.Invoke(this, EventArgs.Empty);
  }

  private void ListBox_SelectionChanged(object? sender, SelectionChangedEventArgs e)
  {
    // Any selection change hides the category flyout; it is skipped if the button or its flyout is
    // null.
    categoryFlyoutButton?.Flyout?.Hide();
  }
}
