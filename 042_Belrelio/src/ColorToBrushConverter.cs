using System.Windows;
using System.Windows.Media;

namespace Belrelio
{
	public class ColorToBrushConverter: ValueConverter<Brush, Color>
	{
		/// <summary>
		/// Goes through AsXamlColor, so the incoming value is taken as Belrelio.Color, not the WPF
		/// type.
		/// </summary>
		public override Brush Convert(Color value)
		{
			return new SolidColorBrush(value.AsXamlColor());
		}
	}
}
