/*
 * Sets a new text connection to the Connection style, a black solid text fill and a font size of
 * 10 points converted into the default measure unit.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Initializes new instance of <see cref="TextConnectionBase"/>.
    /// </summary>
    [Initializer(typeof(TextConnectionBase))]
    public class TextConnectionBaseInitializer : Initializer<TextConnectionBase>
    {
        public override void InitProperties(TextConnectionBase element)
        {
            base.InitProperties(element);
            element.StyleName = "Connection";
            element.TextFill = new SolidFill(Color.Black);
            // The conversion keeps the size at 10 points whatever the default unit is.
            element.FontSize = MeasureUnit.Point.ConvertTo(MeasureUnit.DefaultUnit, 10);
        }
    }
}
