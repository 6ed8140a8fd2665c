/*
 * User control that takes its DesignerModel from the data context and renames a page on double
 * tap.
 */
using System;
using Avalonia.Controls;
using Avalonia.Input;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing.UI;

namespace Belrelio.Diagrams;

public partial class PagesPane : UserControl
{
    public PagesPane()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Throws when DataContext is null or not a DesignerModel.
    /// </summary>
    public DesignerModel Model => DataContext as DesignerModel ?? throw new Exception();
    
    private void Page_DoubleTapped(object? sender, TappedEventArgs e)
    {
        Model.DocumentModel.RenamePage();
    }
}
