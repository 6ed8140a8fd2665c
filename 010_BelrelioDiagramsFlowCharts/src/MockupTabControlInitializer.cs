/*
 * Gives a newly dropped tab control mockup a size of 300 by 300. The size is set after base.Drop
 * runs, so it replaces whatever size base.Drop left.
 */
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
    [Initializer(typeof(Belrelio.Diagrams.FlowCharts.MockupTabControl))]
    public class MockupTabControlInitializer : Initializer<Belrelio.Diagrams.FlowCharts.MockupTabControl>
    {
        public override void Drop(Belrelio.Diagrams.FlowCharts.MockupTabControl element, Vector2D point)
        {
            base.Drop(element, point);
            element.Size = new Vector2D(300.0, 300.0);
        }
    }
}
