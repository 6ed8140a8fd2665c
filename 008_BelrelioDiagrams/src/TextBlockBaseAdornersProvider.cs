/*
 * Adds two adorners to each TextBlockBase after the base ones: a TextBlockTextPositionAdorner for
 * the label and an EditTextAdorner.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [AdornersProvider(typeof(TextBlockBase))]
    public class TextBlockBaseAdornersProvider: AdornersProvider<TextBlockBase>
    {
        public override void GetAdorners(TextBlockBase element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            adorners.Add(new TextBlockTextPositionAdorner(this.Container, element));
            adorners.Add(new EditTextAdorner(this.Container, element));
        }
    }
}
