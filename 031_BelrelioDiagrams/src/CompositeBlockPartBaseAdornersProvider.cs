/*
 * Supplies the adorners for a part of a composite block: border, delete, edit-text and smart-tag,
 * added after whatever the base provider adds.
 */
using System.Collections.Generic;

using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [AdornersProvider(typeof(CompositeBlockPartBase))]
    public class CompositeBlockPartBaseAdornersProvider : AdornersProvider<CompositeBlockPartBase>
    {
        public override void GetAdorners(CompositeBlockPartBase element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            // Unlike the block's own provider, this one adds no move, resize or rotate adorners.
            adorners.Add(new BorderAdorner(Container, element));
            adorners.Add(new DeleteAdorner(Container, element));
            adorners.Add(new EditTextAdorner(Container, element));
            adorners.Add(new SmartTagAdorner(Container, element));
        }
    }
}
