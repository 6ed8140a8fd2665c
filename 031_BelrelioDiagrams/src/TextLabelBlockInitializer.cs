/*
 * New TextLabelBlocks get only the "Text" style name. The base InitProperties is not called.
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
