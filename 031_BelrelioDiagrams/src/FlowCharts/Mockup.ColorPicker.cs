/*
 * Gives a dropped colour picker mockup a 40×40 size after base initialization.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Initializer(typeof(MockupColorPicker))]
    public class MockupColorPickerInitializer : Initializer<MockupColorPicker>
    {
        public override void Drop(MockupColorPicker element, Vector2D point)
        {
            base.Drop(element, point);
            element.Size = new Vector2D(40, 40);
        }
    }
}
