using Belrelio.Diagrams.UI;
using Avalonia.Input;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using System;

namespace Belrelio.Diagrams;

/// <summary>
/// Interaction logic for FindPane.axaml
/// </summary>
public partial class FindPane : UserControl
{
    /// <summary>
    /// Constructs new instance of find pane.
    /// </summary>
    public FindPane()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// Gets associated designer model.
    /// </summary>
    /// <exception cref="Exception">Thrown when the data context is not a designer model.</exception>
    public DesignerModel Model => 
        DataContext as DesignerModel ?? throw new Exception();

    // Handle key down.
    private void TextBox_KeyDown(object? sender, KeyEventArgs e)
    {
        // Only Enter starts a search, so typing alone never searches.
        if (e.Key == Key.Enter)
        {
            // Enter runs the same search as the Find button but calls the model directly; Model
            // throws when the data context is not a designer model, so the pane must stay bound to
            // one.
            Model.DocumentModel.FindModel.Find();
        }
    }
}
