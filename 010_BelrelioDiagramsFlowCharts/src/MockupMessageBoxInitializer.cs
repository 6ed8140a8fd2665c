/*
 * Gives a dropped MockupMessageBox a fixed size of 250 by 150, after the base drop logic.
 */
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Belrelio.Drawing.Initializer(typeof(MockupMessageBox))]
    public class MockupMessageBoxInitializer : Belrelio.Drawing.Initializer<MockupMessageBox>
    {
        public override void Drop(MockupMessageBox element, Vector2D point)
        {
            base.Drop(element, point);
            element.Size = new Vector2D(250, 150);
        }
    }
}
