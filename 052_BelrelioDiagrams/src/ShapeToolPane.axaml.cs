/*
 * Avalonia user control that exposes its data context as a DesignerModel through Model.
 */
using Belrelio.Diagrams.UI;
using Avalonia.Controls;
using System;
using System.Text.Json;

namespace Belrelio.Diagrams;

public partial class ShapeToolPane : UserControl
{
    public ShapeToolPane()
    {
        InitializeComponent();
    }

    public DesignerModel Model
    {
        get
        {
            // A null or non-DesignerModel DataContext throws a bare Exception, so read Model only
            // after binding.
            return DataContext is DesignerModel model ? model : throw new Exception();
        }
    }
}
