/*
 * Gives a dropped MockupMessageBox a fixed 250 by 150 size after the base drop handling, whatever
 * its content.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Initializer(typeof(MockupMessageBox))]
    public class MockupMessageBoxInitializer : Initializer<MockupMessageBox>
    {
        public override void Drop(MockupMessageBox element, Vector2D point)
        {
            base.Drop(element, point);
            element.Size = new Vector2D(250, 150); 
        }        
    }
}
