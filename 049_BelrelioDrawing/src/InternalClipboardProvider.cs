namespace Belrelio.Drawing
{
    /// <summary>
    /// Stores clipboard text in one static field shared by all editors in the process, and not on
    /// the system clipboard.
    /// </summary>
    public class InternalClipboardProvider : IClipboardProvider
    {
        public string GetClipboardString()
        {
            return ClipboardData.InternalClipboard;
        }

        public void SetClipboardString(string value)
        {
            ClipboardData.InternalClipboard = value;
        }
    }
}
