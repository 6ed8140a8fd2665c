/*
 * Loads this control's XAML markup, then stores the loginTextBox it declares in a field.
 */
using Avalonia;
using Avalonia.Controls;
using AvaloniaBase = Avalonia;
using Avalonia.Markup.Xaml;

namespace Belrelio.SaaS
{
    public class RegisterControl : UserControl
    {
        public RegisterControl()
        {
            this.InitializeComponent();
        }
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
            {
                AvaloniaXamlLoader.Load(this);
            }
            this.loginTextBox = this.FindNameScope()?.Find<TextBox>("loginTextBox");
        }

        internal TextBox loginTextBox;
    }
}
