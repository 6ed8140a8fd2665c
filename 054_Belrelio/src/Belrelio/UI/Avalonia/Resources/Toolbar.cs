using Avalonia.Controls;

namespace Belrelio.UI.Avalonia.Resources;

/// <summary>
/// Row of toolbar buttons and separators; owner of the DropDownOpenedHandling property that its
/// dropdown buttons carry.
/// </summary>
public class Toolbar : StackPanel
{
}
