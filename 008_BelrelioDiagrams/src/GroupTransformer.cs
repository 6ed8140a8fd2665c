/*
 * Returns the group's Elements collection itself, not a copy, as the transformer's children.
 */
using System.Collections.Generic;
using Belrelio;
using Belrelio.Drawing;
namespace Belrelio.Diagrams
{
    [Transformer( typeof(Group) )]
    public class GroupTransformer : ContainerTransformer<Group>
    {
        public override IEnumerable<IDrawingElement> GetChildren()
        {
            return Element.Elements;
        }
    }
}
