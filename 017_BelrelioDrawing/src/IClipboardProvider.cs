using System.Threading.Tasks;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Composite interface to provide information about clipboard content.
    /// </summary>
    public interface IClipboardProvider
    {
        /// <summary>
        /// Supplies information about clipboard data. 
        /// </summary>
        ClipboardDataType GetDataType();

        /// <summary>
        /// Returns string data if available in the clipboard.
        /// </summary>
        Task<string> GetClipboardString();

        /// <summary>
        /// Returns text if available int the clipboard. If URL or path is there, contents of the file will be returned.
        /// </summary>
        Task<string> GetText();

        /// <summary>
        /// Returns byte array representing image if available int the clipboard.
        /// </summary>
        Task<byte[]> GetPicture();

        /// <summary>
        /// Sets string data into the clipboard.
        /// </summary>
        void SetClipboardString(string value);

        /// <summary>
        /// Sets string data into the clipboard.
        /// </summary>
        void SetClipboardString(string value, IClipboardImageSource image);

		/// <summary>
		/// Raised when the clipboard contents change. It is held as a weak event, so subscribers
		/// are not kept alive by it.
		/// </summary>
		WeakEvent<System.EventArgs> ClipboardChanged { get; }
    }
}
