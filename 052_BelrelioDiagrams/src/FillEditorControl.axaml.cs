/*
 * Code-behind for the fill editor control, which only loads its markup.
 */
using Avalonia.Controls;
namespace Belrelio.Diagrams {
    public partial class FillEditorControl : UserControl {
        public FillEditorControl() {
            InitializeComponent();
        }
    }
}
