/*
 * Supplies the clipboard service that DemoEnvironment registers with the container for the
 * designer model, and exposes a weak change event that is created on first access.
 */
using System;
using System.Threading.Tasks;

namespace Belrelio.Drawing.Blazor
{
    public class BlazorClipboardProvider : IClipboardProvider
    {
        private WeakEventInternal<EventArgs> clipboardChanged;
        /// <summary>
        /// The backing event is built on the first read and kept in the field, so every later read
        /// and every subscriber share the same instance.
        /// </summary>
        public WeakEvent<EventArgs> ClipboardChanged => clipboardChanged ?? (clipboardChanged = new WeakEventInternal<EventArgs>());

        public Task<string> GetClipboardString()
        {
            throw new NotImplementedException();
        }

        public ClipboardDataType GetDataType()
        {
            throw new NotImplementedException();
        }

        public Task<byte[]> GetPicture()
        {
            throw new NotImplementedException();
        }

        public Task<string> GetText()
        {
            throw new NotImplementedException();
        }

        public void SetClipboardString(string value)
        {
            throw new NotImplementedException();
        }

        public void SetClipboardString(string value, IClipboardImageSource image)
        {
            throw new NotImplementedException();
        }
    }
}
