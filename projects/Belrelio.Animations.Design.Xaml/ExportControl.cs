using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Belrelio.Animations.UI
{
    /// <summary>
    /// The export dialog (its DataContext is the ExportModel): the animation exported.
    /// </summary>
    public class ExportControl : UserControl
    {
        public ExportControl()
        {
            var text = new TextBlock { Margin = new Thickness(16) };
            text.SetBinding(TextBlock.TextProperty, new Binding("DocumentModel.DocumentName"));
            Content = text;
        }
    }
}
