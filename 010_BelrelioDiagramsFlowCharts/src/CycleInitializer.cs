/*
 * On drop, centers the Cycle at the drop point and multiplies its radius by seven without calling
 * base.Drop; for example, 10 becomes 70.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Initializer(typeof(Cycle))]
    public class CycleInitializer:Initializer<Cycle>
    {
        public override void Drop(Cycle element, Vector2D point)
        {
            element.Center = point;
            element.Radius = element.Radius*7;
        }
    }
}
