/*
 * WPF user control whose constructor only loads the layout declared in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Belrelio.Diagrams
{
    public partial class StylesControl : UserControl
    {
        public StylesControl()
        {
            InitializeComponent();
        }
    }
}
