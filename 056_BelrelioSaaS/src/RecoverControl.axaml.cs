/*
 * Avalonia user control whose constructor only loads its XAML-defined layout.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using FluentAvalonia.UI.Controls;

namespace Belrelio.SaaS
{
    public partial class RecoverControl : UserControl
    {

        public RecoverControl()
        {
            // Builds the child controls; named elements are unavailable before this call.
            this.InitializeComponent();
        }
    }
}
