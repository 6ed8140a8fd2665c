/*
 * Reports a group's logical bounds as those of its main element. When the group has no children it
 * returns zero-sized bounds at the empty vector instead. The group's Elements collection is
 * exposed as its children.
 */
using System.Collections.Generic;
using Belrelio.Diagrams;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Provides a transformer for OrgChartImageGroup.
    /// </summary>
    [Transformer(typeof(OrgChartImageGroup))]
    public class OrgChartImageGroupTransformer : ContainerTransformer<OrgChartImageGroup>
    {
        public override LogicalBounds GetLogicalBounds()
        {
            if (Element.Elements.Count == 0)
            {
                return new LogicalBounds(Vector2D.Empty, Vector2D.Empty, 0);
            }
            return Container.Resolve<ITransformer>(Element.MainElement).GetLogicalBounds();
        }

        public override IEnumerable<IDrawingElement> GetChildren()
        {
            return Element.Elements;
        }
    }
}
