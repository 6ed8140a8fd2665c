/*
 * A transformer for SelectionElement that uses its Elements as the children, so moves, rotations
 * and resizes of a selection reach every element in it.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    [Transformer(typeof (SelectionElement))]
    public class SelectionTransformer : ContainerTransformer<SelectionElement>
    {
        #region Overrides of ContainerTransformer<SelectionElement>

        public override IEnumerable<IDrawingElement> GetChildren()
        {
            return Element.Elements;
        }

        #endregion
    }
}
