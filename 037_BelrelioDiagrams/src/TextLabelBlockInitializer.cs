/*
 * Each text label block being initialized gets the "Text" style name.
 */
using Belrelio.Drawing;


namespace Belrelio.Diagrams
{
    [Initializer(typeof(TextLabelBlock))]
    public class TextLabelBlockInitializer : Initializer<TextLabelBlock>
    {
        public override void InitProperties(TextLabelBlock element)
        {
            element.StyleName = "Text";
        }
    }
}
