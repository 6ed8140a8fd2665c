using Belrelio.Drawing;

namespace Belrelio.Animations.UI
{
    /// <summary>
    /// The Animator's clipboard: the engine's in-process clipboard (copied elements, their change event).
    /// </summary>
    public class XamlClipboardProvider : InternalClipboardProvider
    {
    }
}
