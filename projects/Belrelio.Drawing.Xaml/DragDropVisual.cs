using System.Windows;
using System.Windows.Controls;

namespace Belrelio.Drawing
{
	/// <summary>
	/// Shows the dragged object (Content, through ContentTemplate) next to the cursor during a drag;
	/// DragDropState tells a template whether the drop is allowed.
	/// </summary>
	public class DragDropVisual : ContentControl
	{
		public static readonly DependencyProperty DragDropStateProperty = DependencyProperty.Register(
			"DragDropState", typeof(DragDropState), typeof(DragDropVisual), new PropertyMetadata(DragDropState.NotAllowed));

		public DragDropState DragDropState
		{
			get { return (DragDropState)GetValue(DragDropStateProperty); }
			set { SetValue(DragDropStateProperty, value); }
		}
	}
}
