/*
 * Gives a dropped MockupAccordion a fixed size of 250 by 300, set after the base drop logic.
 */
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Belrelio.Drawing.Initializer(typeof(MockupAccordion))]
    public class MockupAccordionInitializer : Belrelio.Drawing.Initializer<MockupAccordion>
    {
        public override void Drop(MockupAccordion element, Vector2D point)
        {
            base.Drop(element, point);
            element.Size = new Vector2D(250, 300);
        }
    }
}
