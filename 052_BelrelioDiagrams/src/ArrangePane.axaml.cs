/*
 * Avalonia code-behind that loads its markup and exposes its data context as a typed designer
 * model.
 */
using Avalonia;
using Avalonia.Controls;
using Belrelio.Diagrams.UI;
using System;

namespace Belrelio.Diagrams;

public partial class ArrangePane : UserControl
{
    public ArrangePane()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Throws when DataContext is null or not a DesignerModel, so read it only after the context is
    /// set.
    /// </summary>
    public DesignerModel Model => DataContext as DesignerModel ?? throw new Exception();
}
