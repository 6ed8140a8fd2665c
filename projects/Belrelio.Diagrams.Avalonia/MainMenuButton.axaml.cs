using Avalonia.Controls;

namespace Belrelio.Diagrams;

/// <summary>
/// The main menu button at the left of the window's toolbar; it works on the designer model that
/// it inherits as its data context.
/// </summary>
public partial class MainMenuButton : UserControl
{
    public MainMenuButton()
    {
        InitializeComponent();
    }
}
