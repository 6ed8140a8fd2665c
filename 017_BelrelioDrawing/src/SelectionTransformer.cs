using System.Collections.Generic;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Represents transform implementation for <see cref="SelectionElement"/>
    /// based on <see cref="ContainerTransformer{T}" />.
    /// </summary>
    [Transformer(typeof(SelectionElement))]
    public class SelectionTransformer : ContainerTransformer<SelectionElement>
    {
        public override IEnumerable<IDrawingElement> GetChildren()
        {
            return Element.Elements;
        }
    }
}
