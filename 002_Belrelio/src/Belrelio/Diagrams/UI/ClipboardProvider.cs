/*
 * Adapts the Android clipboard to IClipboardProvider. Text is written as a plain-text clip labeled
 * with formatId, and reads classify the current clip by that label or by its MIME type. System
 * clipboard changes are passed on to subscribers of a weak event that is created lazily.
 */
using System;
using System.Threading.Tasks;
using Belrelio.Drawing;
using Belrelio;
using Android.Text;
using Android.Content;
using Android.App;
using Android.Graphics;

namespace Belrelio.Diagrams.UI
{
    public class ClipboardProvider
        :IClipboardProvider
    {
        private Android.Content.ClipboardManager clipboardManager;
        private const string formatId = "Belrelio.Object.Graph";

        public ClipboardProvider()
        {
            clipboardManager = (Android.Content.ClipboardManager)Android.Text.ClipboardManager.FromContext(Application.Context);
            clipboardManager.PrimaryClipChanged += (a, e) =>
                {
                    RaiseClipboardChanged();
                };
        }

        public DesignerForm DesignerForm { get; private set; }

        #region IClipboardProvider Members

        public ClipboardDataType GetDataType()
        {
            if (clipboardManager.HasPrimaryClip)
            {
                // The label is checked before the MIME type. A clip written by SetClipboardString
                // is plain text labeled formatId, so it reports Objects rather than Text, while
                // plain text from other apps reports Text.
                if (clipboardManager.PrimaryClip.Description.Label==formatId)
                {
                    return ClipboardDataType.Objects;
                }
                else if (clipboardManager.PrimaryClip.Description.HasMimeType("text/plain"))
                {
                    return ClipboardDataType.Text;
                }
                else
                {
                    return ClipboardDataType.Unknown;
                }
            }
            else
            {
                // None means there is no primary clip at all, unlike Unknown, which is a clip of
                // some other type.
                return ClipboardDataType.None;
            }
        }

        public Task<string> GetClipboardString()
        {
            // Reads only the first item of the primary clip.
            return Task.FromResult(clipboardManager.PrimaryClip.GetItemAt(0).Text);
        }

        public Task<string> GetText()
        {
            return Task.FromResult(clipboardManager.Text);
        }

        public Task<byte[]> GetPicture()
        {
            // Always returns a completed task holding an empty array; nothing is read from the
            // clipboard.
            return Task.FromResult(new Byte[0]);
        }

        public void SetClipboardString(string value)
        {
            clipboardManager.PrimaryClip = ClipData.NewPlainText(formatId, value);
        }

        private WeakEventInternal<EventArgs> clipboardChanged;
        public WeakEvent<EventArgs> ClipboardChanged
        {
            // The event object is created on first access, so RaiseClipboardChanged does nothing
            // until something has read this property.
            get { return clipboardChanged ?? (clipboardChanged = new WeakEventInternal<EventArgs>()); }
        }

        protected void RaiseClipboardChanged()
        {
            if (clipboardChanged != null && clipboardChanged.HasSubscriptions)
            {
                clipboardChanged.Invoke(this, EventArgs.Empty);
            }
        }

        public void SetClipboardString(string value, IClipboardImageSource image)
        {
            clipboardManager.PrimaryClip = ClipData.NewPlainText(formatId, value);
        }

        #endregion
    }
}
