namespace Belrelio.Drawing
{
    /// <summary>
    /// Specifies which part of containder should be rendered or processed in case of hit test
    /// </summary>
    public enum ViewPart
    {
        /// <summary>
        /// Everything. 
        /// </summary>
        All,

        /// <summary>
        /// It means everything in the container, which is supposed to be drawn into in-active state.
        /// </summary>
        DynamicPart,

        /// <summary>
        /// It means everything in the container, which is supposed to be drawn into in-edit state.
        /// </summary>
        StaticPart,

        Background,

        Content,

        Adorners
    }
}
