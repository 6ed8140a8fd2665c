/*
 * A user control that holds a FillPattern in its Fill dependency property. When a button whose
 * Click event is handled here is pressed, Fill is set to the pattern stored in that button's Tag.
 */
using System.Windows;
using System.Windows.Controls;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public partial class DesignerFillControl : UserControl
    {

        public DesignerFillControl()
        {
            InitializeComponent();
        }

        public FillPattern Fill
        {
            get { return (FillPattern)GetValue(FillProperty); }
            set { SetValue(FillProperty, value); }
        }

        public static readonly DependencyProperty FillProperty = DependencyProperty.Register("Fill", typeof(FillPattern), typeof(DesignerFillControl), null);
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Button b = sender as Button;

            // The `as` cast yields null when Tag is not a FillPattern, so such a button clears
            // Fill instead of throwing.
            Fill = b.Tag as FillPattern;
        }
    }
}
