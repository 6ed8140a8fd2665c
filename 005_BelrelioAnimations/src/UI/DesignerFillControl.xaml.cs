/*
 * A user control with a bindable FillPattern property. Any button wired to Button_Click sets Fill
 * to that button's Tag. If the sender is not a Button, the click throws. If the Tag is not a
 * FillPattern, Fill becomes null.
 */
using Belrelio.Drawing;
using System.Windows;
using System.Windows.Controls;

namespace Belrelio.Animations.UI
{
    /// <summary>
    /// Interaction logic for DesignerFillControl.xaml
    /// </summary>
    public partial class DesignerFillControl : UserControl
    {
        public static readonly DependencyProperty FillProperty = DependencyProperty.Register("Fill", typeof(FillPattern), typeof(DesignerFillControl));

        public DesignerFillControl()
        {
            InitializeComponent();
        }

        public FillPattern Fill
        {
            get
            {
                return (FillPattern)GetValue(FillProperty);
            }
            set
            {
                SetValue(FillProperty, value);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Fill = (sender as Button).Tag as FillPattern;
        }
    }
}
