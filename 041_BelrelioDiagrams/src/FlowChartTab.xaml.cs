/*
 * Code-behind for a user control whose constructor only loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Belrelio.Diagrams
{
	public partial class FlowChartTab : UserControl
	{
		public FlowChartTab()
		{
			InitializeComponent();
		}
	}
}
