namespace Belrelio.Drawing
{
    /// <summary>
    /// Specifies the supported content types for data
    /// transfer between application and to the clipboard.
    /// </summary>
    public enum ClipboardDataType
    {
        /// <summary>
        /// Drawing objects
        /// </summary>
        Objects,

        /// <summary>
        /// Picture
        /// </summary>
        Picture,

        /// <summary>
        /// Text
        /// </summary>
        Text,

        /// <summary>
        /// No data available
        /// </summary>
        None,

        /// <summary>
        /// Some other kind of data
        /// </summary>
        Unknown
    }
}
