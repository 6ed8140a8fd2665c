using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Belrelio.Animations.UI
{
    /// <summary>
    /// The view of one open animation (its DataContext is the DocumentModel): the scene shown, with its name and size.
    /// </summary>
    public class DocumentControl : UserControl
    {
        public DocumentControl()
        {
            var text = new TextBlock { Margin = new Thickness(8) };
            text.SetBinding(TextBlock.TextProperty, new Binding("Scene.Name"));
            Content = text;
        }
    }
}
