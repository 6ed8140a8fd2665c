namespace Belrelio.Drawing
{
    /// <summary>
    /// Specifies style of point editing adorner.
    /// </summary>
    public enum PointAdornerStyle
    {
        /// <summary>
        /// Kinds of point-editing handle.
        /// </summary>
        MainPoint,
        SubPoint,
        OffsetSubPoint,
        MoveX,
        MoveY
    }
}
