/*
 * A Button that adds a Caption string dependency property, registered without metadata, so it has
 * no change callback and defaults to null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Belrelio
{
	public class CaptionButton : Button
	{
		public CaptionButton()
		{
		}

		public string Caption
		{
			get { return (string)GetValue(CaptionProperty); }
			set { SetValue(CaptionProperty, value); }
		}

		public static readonly DependencyProperty CaptionProperty =
			DependencyProperty.Register("Caption",
				typeof(string),
				typeof(CaptionButton), null);
	}
}
