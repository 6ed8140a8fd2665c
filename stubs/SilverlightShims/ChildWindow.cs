// Stand-in for Silverlight's System.Windows.Controls.ChildWindow (Silverlight SDK): a window shown over the
// application; here a plain WPF window.
namespace System.Windows.Controls
{
    public class ChildWindow : Window
    {
        public bool HasCloseButton { get; set; } = true;
    }
}
