/*
 * After the base adorners, adds a handle for moving the label and an adorner for editing a text
 * block's text.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams;

[AdornersProvider(typeof(TextBlockBase))]
public class TextBlockBaseAdornersProvider : AdornersProvider<TextBlockBase>
{
    public override void GetAdorners(TextBlockBase element, IList<Adorner> adorners)
    {
        base.GetAdorners(element, adorners);
        adorners.Add(new TextBlockTextPositionAdorner(Container, element));
        adorners.Add(new EditTextAdorner(Container, element, false));
    }
}
