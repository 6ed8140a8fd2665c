namespace Belrelio.Drawing.Svg
{
    /// <summary>
    /// How an XML drawing context is asked to put text: in its default way, or as text elements.
    /// </summary>
    public enum TextDrawingMode
    {
        Default,
        DrawText
    }
}
