/*
 * After the base drop, stretches the group along ChevronDirection to its perpendicular size times
 * the part count. For example, 50 with 4 parts gives 200, and no parts gives 0.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Initializer(typeof(ChevronGroup))]
    public class ChevronGroupInitializer:Initializer<ChevronGroup>
    {
        public override void Drop(ChevronGroup element, Vector2D point)
        {
            base.Drop(element, point);
            Vector2D size = element.Size;
            size[element.ChevronDirection] = element.Size[element.ChevronDirectionPer]*element.Elements.Count;
            element.Size = size;
        }
    }
}
