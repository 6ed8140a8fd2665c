/*
 * Avalonia user control whose constructor only loads its paired XAML markup.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace Belrelio.SaaS
{
    public partial class ProfileControl : UserControl
    {
        public ProfileControl() { InitializeComponent(); }
    }
}
