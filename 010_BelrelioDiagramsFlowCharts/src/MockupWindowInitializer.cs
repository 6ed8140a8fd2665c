/*
 * After base.Drop has handled a new mockup window, its size is overwritten with 300 by 300,
 * whatever size it had before.
 */
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
    [Initializer(typeof(Belrelio.Diagrams.FlowCharts.MockupWindow))]
    public class MockupWindowInitializer : Initializer<Belrelio.Diagrams.FlowCharts.MockupWindow>
    {
        public override void Drop(Belrelio.Diagrams.FlowCharts.MockupWindow element, Vector2D point)
        {
            base.Drop(element, point);
            element.Size = new Vector2D(300.0, 300.0);
        }
    }
}
