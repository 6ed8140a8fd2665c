/*
 * Runs the base initializer first and then sets the Node style, so Node replaces any style the
 * base set.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

[Initializer(typeof(TextBlockBase))]
public class TextBlockBaseInitAspect : Initializer<TextBlockBase>
{
    public override void InitProperties(TextBlockBase element)
    {
        base.InitProperties(element);
        element.StyleName = "Node";
    }
}
