/*
 * Stored action that holds a URL, which starts empty, and a flag for opening it in a new window,
 * which starts false. Visit passes the action to the visitor overload for its type.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.GoToUrlAction")]
    public class GoToUrlAction : ElementAction
    {
        string url = string.Empty;
        bool openInNewWindow;

        [StoredProperty]
        public string Url
        {
            get { return url; }
            set { this.SetProperty(ref this.url, value, InvalidateMode.None, nameof(Url)); }
        }

        [StoredProperty]
        public bool OpenInNewWindow
        {
            get { return openInNewWindow; }
            // Goes through SetProperty like Url, so both fields are updated the same way.
            set { this.SetProperty(ref this.openInNewWindow, value, InvalidateMode.None, nameof(OpenInNewWindow)); }
        }

        public override string DisplayName
        {
            get { return "Go to url"; }
        }

        public override void Visit(IElementActionVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
