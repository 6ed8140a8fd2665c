/*
 * A user control that shows the text passed to its constructor in its text block.
 */
using System.Windows.Controls;

namespace Belrelio.Diagrams.Components
{
    public partial class TrialMessage : UserControl
    {
        public TrialMessage(string message)
        {
            InitializeComponent();
            textBlock.Text = message;
        }
    }
}
