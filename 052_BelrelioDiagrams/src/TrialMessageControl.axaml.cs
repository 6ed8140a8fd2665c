/*
 * Code-behind for a trial-message user control that loads its markup when constructed and declares
 * a buy-now click handler.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Belrelio;
using Belrelio.SaaS;

namespace Belrelio.Diagrams
{
    public partial class TrialMessageControl : UserControl
    {
        public TrialMessageControl()
        {
            InitializeComponent();
        }

        private void buyNow_Click(object? sender, RoutedEventArgs e)
        {
        }
    }
}
