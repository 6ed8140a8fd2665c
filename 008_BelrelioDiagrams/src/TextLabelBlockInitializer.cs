/*
 * Gives each new text label block the "Text" style without calling the base InitProperties.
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
