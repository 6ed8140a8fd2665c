/*
 * Gives a dropped MockupGroupbox a fixed size of 250 by 300, after the base drop logic.
 */
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Belrelio.Drawing.Initializer(typeof(MockupGroupbox))]
    public class MockupGroupboxInitializer : Belrelio.Drawing.Initializer<MockupGroupbox>
    {
        public override void Drop(MockupGroupbox element, Vector2D point)
        {
            base.Drop(element, point);
            element.Size = new Vector2D(250, 300);
        }
    }
}
