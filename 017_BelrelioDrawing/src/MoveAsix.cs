namespace Belrelio.Drawing
{
    /// <summary>
    /// Specifies a type of transformation.
    /// </summary>
    public enum MoveAsix
    {
        /// <summary>
        /// Allow transformation on both axes
        /// </summary>
        Both,

        /// <summary>
        /// Allow X-asix transformation only
        /// </summary>
        X,

        /// <summary>
        /// Allow Y-asix transformation only
        /// </summary>
        Y,

        /// <summary>
        /// Axis picked automatically.
        /// </summary>
        Auto,

        All = Both
    }
}
