/*
 * Avalonia control that loads its XAML markup when it is constructed.
 */
namespace Belrelio.Diagrams;

using Avalonia.Controls;
using Avalonia.Markup.Xaml;

public class AboutDialog : UserControl
{
    public AboutDialog()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Passing false skips loading the markup.
    /// </summary>
    public void InitializeComponent(bool loadXaml = true)
    {
        if (loadXaml)
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
