namespace Belrelio.Drawing
{
    /// <summary>
    /// Text drawn inside the shape or below it.
    /// </summary>
    public enum TextPlacement
    {
        Inside,
        Below
    }
}
