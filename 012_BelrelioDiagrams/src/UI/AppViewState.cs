/*
 * Holds the show/hide flags for the application's panes and gallery. Every setter goes through the
 * base class's SetProperty, so views bound to this object can follow the changes. The initial
 * values put the left and right panes on screen, with the gallery, the pages pane and
 * LeftPaneVisible off.
 */
namespace Belrelio.Diagrams.UI
{
    public sealed class AppViewState :Observable
    {
        public bool LeftPaneVisible
        {
            get { return _leftPaneVisible; }
            set
            {
                SetProperty(ref _leftPaneVisible, value);
            }
        }

        public bool IsGalleryVisible
        {
            get { return _isGalleryVisible; }
            set
            {
                SetProperty(ref _isGalleryVisible, value);
            }
        }
        public bool IsPagesPaneVisible
        {
            get { return _isPagesPaneVisible; }
            set
            {
                SetProperty(ref _isPagesPaneVisible, value);
            }
        }
        /// <summary>
        /// IsLeftPaneVisible is backed by its own field, separate from LeftPaneVisible. Setting one
        /// leaves the other unchanged, and they start with opposite values.
        /// </summary>
        public bool IsLeftPaneVisible
        {
            get { return _isLeftPaneVisible; }
            set
            {
                SetProperty(ref _isLeftPaneVisible, value);
            }
        }
        public bool IsRightPaneVisible
        {
            get { return _isRightPaneVisible; }
            set
            {
                SetProperty(ref _isRightPaneVisible, value);
            }
        }

        /// <summary>
        /// LeftPaneVisible starts as false.
        /// </summary>
        private bool _leftPaneVisible;
        private bool _isGalleryVisible;
        private bool _isPagesPaneVisible;
        /// <summary>
        /// IsLeftPaneVisible and IsRightPaneVisible start as true, so both side panes are shown
        /// until something sets them to false.
        /// </summary>
        private bool _isLeftPaneVisible = true;
        private bool _isRightPaneVisible = true;
    }
}
