/*
 * Defines a toolbar user control whose constructor builds its content from the paired XAML.
 */
using Avalonia.Controls;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Toolbar de herramientas.
    /// </summary>
    public partial class ToolsToolBar : UserControl
    {
        public ToolsToolBar()
        {
            InitializeComponent(true);
        }
    }
}
