namespace Belrelio.UI.Avalonia.Resources;

/// <summary>
/// What a toolbar does with its other open dropdowns when one of its dropdown buttons opens.
/// </summary>
public enum DropDownOpenedHandling
{
    /// <summary>
    /// Closes every open dropdown of the toolbar except the one just opened.
    /// </summary>
    CloseAllExceptCurrent
}
