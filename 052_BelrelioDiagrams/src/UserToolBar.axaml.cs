/*
 * A user control whose click handler closes the flyout attached to userButton.
 */
using Belrelio.Drawing;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using FluentAvalonia.UI.Controls;

namespace Belrelio.Diagrams
{
    public partial class UserToolBar : UserControl
    {
        public UserToolBar()
        {
            this.InitializeComponent();
        }
        private void Button_Click(object? sender, RoutedEventArgs e)
        {
            // The null-conditional chain skips the Hide call when userButton or its Flyout is
            // null.
            userButton?.Flyout?.Hide();
        }
    }
}
