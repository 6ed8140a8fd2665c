using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Belrelio.Animations.UI
{
    /// <summary>
    /// The About box: the application name and copyright from the application constants.
    /// </summary>
    public class AboutControl : UserControl
    {
        public AboutControl()
        {
            var panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(new TextBlock { Text = "Belrelio Animator", FontSize = 18 });
            panel.Children.Add(new TextBlock { Text = "© 2018 Belrelio" });
            Content = panel;
        }
    }
}
