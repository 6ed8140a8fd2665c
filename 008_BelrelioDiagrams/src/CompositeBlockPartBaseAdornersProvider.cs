/*
 * Gives each composite block part a border, delete, text-edit and smart tag handle, added after
 * the inherited ones.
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

            adorners.Add(new BorderAdorner(Container, element));
            adorners.Add(new DeleteAdorner(Container, element));
            adorners.Add(new EditTextAdorner(Container, element));
            adorners.Add(new SmartTagAdorner(Container, element));
        }
    }
}
