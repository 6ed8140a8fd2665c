/*
 * On drop, rebuilds a line mockup's size from its orientation, tripling the current extent along
 * that axis.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Initializer(typeof(MockupLineBase))]
    public class MockupLineBaseInitializer : Initializer<MockupLineBase>
    {
        public override void Drop(MockupLineBase element, Vector2D point)
        {
            base.Drop(element, point);
            // The extent along the orientation axis is read with the indexer and tripled; 20 is
            // the third argument, and the orientation picks which component gets which value.
            element.Size = new Vector2D(element.Orientation, element.Size[element.Orientation] * 3, 20);
        }
    }
}
