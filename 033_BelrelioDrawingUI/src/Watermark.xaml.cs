/*
 * Code-behind for the watermark user control; its constructor loads the control's XAML-defined
 * content.
 */
namespace Belrelio.Drawing.UI
{
    using System.Windows.Controls;

    public partial class Watermark : UserControl
    {
        public Watermark()
        {
            // Required to initialize variables
            this.InitializeComponent();
        }
    }
}
