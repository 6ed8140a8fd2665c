/*
 * Gives a dropped tab control mockup a 300×300 size after base initialization.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{

    [Initializer(typeof(MockupTabControl))]
    public class MockupTabControlInitializer : Initializer<MockupTabControl>
    {
        public override void Drop(MockupTabControl element, Vector2D point)
        {
            base.Drop(element, point);
            element.Size = new Vector2D(300, 300);
        }
    }

}
