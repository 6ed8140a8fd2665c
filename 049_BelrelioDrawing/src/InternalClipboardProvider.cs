using System;
using System.Threading.Tasks;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Stores clipboard text in one static field shared by all editors in the process, and not on
    /// the system clipboard.
    /// </summary>
    public class InternalClipboardProvider : IClipboardProvider
    {
        private readonly WeakEventInternal<EventArgs> clipboardChanged = new WeakEventInternal<EventArgs>();

        public WeakEvent<EventArgs> ClipboardChanged
        {
            get { return clipboardChanged; }
        }

        /// <summary>
        /// Only serialized objects are ever held, so the clipboard has objects or nothing.
        /// </summary>
        public ClipboardDataType GetDataType()
        {
            return string.IsNullOrEmpty(ClipboardData.InternalClipboard) ? ClipboardDataType.None : ClipboardDataType.Objects;
        }

        public Task<string> GetClipboardString()
        {
            return Task.FromResult(ClipboardData.InternalClipboard);
        }

        public Task<string> GetText()
        {
            return Task.FromResult<string>(null);
        }

        public Task<byte[]> GetPicture()
        {
            return Task.FromResult<byte[]>(null);
        }

        public void SetClipboardString(string value)
        {
            ClipboardData.InternalClipboard = value;
            clipboardChanged.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The image is not kept; the internal clipboard holds only the serialized string.
        /// </summary>
        public void SetClipboardString(string value, IClipboardImageSource image)
        {
            SetClipboardString(value);
        }
    }
}
