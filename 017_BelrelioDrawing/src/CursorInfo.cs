namespace Belrelio.Drawing
{
    /// <summary>
    /// Cursor info.
    /// </summary>
    public enum CursorInfo
    {
        /// <summary>
        /// Cursor shapes the editor can ask the view to show.
        /// </summary>
        Arrow,
        Hand,
        HandPressed,
        SizeAll
    }
}
