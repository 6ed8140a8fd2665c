namespace Belrelio.Animations.UI
{
    /// <summary>
    /// Implemented by the host window to open the Animator's tool panels on request.
    /// </summary>
    public interface IDesignerToolWindowsHost
    {
        void ShowLayersWindow();

        void ShowTimelineWindow();

        void ShowFillPicker();
    }
}
