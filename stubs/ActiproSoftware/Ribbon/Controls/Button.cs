// Stand-in for ActiproSoftware.Windows.Controls.Ribbon.Controls.Button: a command button with a text Label.
using System.Windows;

namespace ActiproSoftware.Windows.Controls.Ribbon.Controls
{
	public class Button : System.Windows.Controls.Button
	{
		public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(string), typeof(Button),
			new FrameworkPropertyMetadata(null, (d, e) => ((Button)d).Content = e.NewValue));

		public string Label
		{
			get { return (string)GetValue(LabelProperty); }
			set { SetValue(LabelProperty, value); }
		}
	}
}
