/*
 * Runs the base initialisation for a new text block, then sets its style to "Node".
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [Initializer(typeof(TextBlockBase))]
    public class TextBlockBaseInitAspect : Initializer<TextBlockBase>
    {
        public override void InitProperties(TextBlockBase element)
        {
            base.InitProperties(element);
            element.StyleName = "Node";
        }
    }
}
