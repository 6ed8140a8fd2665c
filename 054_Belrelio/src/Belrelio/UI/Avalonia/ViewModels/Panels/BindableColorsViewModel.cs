namespace Belrelio.UI.Avalonia.ViewModels.Panels;

/// <summary>
/// Panel of bindable colors; its theme properties page lists the theme's colors.
/// </summary>
public class BindableColorsViewModel : DrawingPanelViewModelBase
{
    /// <summary>
    /// Root of the theme colors panel: the ThemeColors template builds its color list only under it.
    /// </summary>
    public class ThemePropertiesViewModel : DrawingPanelViewModelBase
    {
    }
}
