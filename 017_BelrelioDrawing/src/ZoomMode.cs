namespace Belrelio.Drawing
{
    /// <summary>
    /// Defines a way of scale
    /// </summary>
    public enum ZoomMode
    {
        /// <summary>
        /// Zoom scale
        /// </summary>
        Scale,

        /// <summary>
        /// Zoom whole page
        /// </summary>
        WholePage,

        /// <summary>
        /// Zoom page width
        /// </summary>
        PageWidth
    }
}
