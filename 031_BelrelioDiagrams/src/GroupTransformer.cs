/*
 * Lets the container transformer treat a group's member elements as its children.
 */
using System.Collections.Generic;

using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [Transformer(typeof(Group))]
    public class GroupTransformer : ContainerTransformer<Group>
    {
        public override IEnumerable<IDrawingElement> GetChildren() => Element.Elements;
    }
}
