using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace Belrelio.Diagrams;

public partial class FillEditorPane : UserControl
{
	public FillEditorPane()
	{
		// Loads the XAML-defined resources and templates; must run before the control is used.
		InitializeComponent();
	}
}
