/*
 * Gives each new text connection the "Connection" style, black text and a 10-point font, converted
 * into the default measure unit, after the base defaults.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	[Initializer(typeof(TextConnectionBase))]
	public class TextConnectionBaseInitializer : Initializer<TextConnectionBase>
	{
		public override void InitProperties(TextConnectionBase element)
		{
			base.InitProperties(element);
			element.StyleName = "Connection";
			element.TextFill = new SolidFill(System.Windows.Media.Colors.Black);
			element.FontSize = MeasureUnit.Point.ConvertTo(MeasureUnit.DefaultUnit, 10);
		}
	}
}
