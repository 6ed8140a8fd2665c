namespace Belrelio.UI.Avalonia.ViewModels.Panels;

/// <summary>
/// Base of the view models that the drawing panels' templates are built for.
/// </summary>
public abstract class DrawingPanelViewModelBase
{
}
