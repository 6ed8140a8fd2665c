/*
 * Gives new text connections the "Connection" style, a black text fill and a 10-point font size
 * converted to the default measure unit.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Initializer for <see cref="TextConnectionBase"/>.
    /// </summary>
	[Initializer(typeof(TextConnectionBase))]
	public class TextConnectionBaseInitializer : Initializer<TextConnectionBase>
	{
        /// <inheritdoc/>
		public override void InitProperties(TextConnectionBase element)
		{
			// The base defaults run first, so the values set below override them.
			base.InitProperties(element);
			element.StyleName = "Connection";
			element.TextFill = new SolidFill(Color.Black);
			element.FontSize = MeasureUnit.Point.ConvertTo(MeasureUnit.DefaultUnit, 10);
		}
	}
}
