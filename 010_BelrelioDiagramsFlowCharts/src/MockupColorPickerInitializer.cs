/*
 * Gives a dropped MockupColorPicker a fixed 40 by 40 size, set after the base drop logic.
 */
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Belrelio.Drawing.Initializer(typeof(MockupColorPicker))]
    public class MockupColorPickerInitializer : Belrelio.Drawing.Initializer<MockupColorPicker>
    {
        public override void Drop(MockupColorPicker element, Vector2D point)
        {
            base.Drop(element, point);
            element.Size = new Vector2D(40, 40);
        }
    }
}
