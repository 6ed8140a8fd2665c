/*
 * Resizes a dropped MockupLineBase into a long, thin line along its orientation.
 */
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Belrelio.Drawing.Initializer(typeof(MockupLineBase))]
    public class MockupLineBaseInitializer : Belrelio.Drawing.Initializer<MockupLineBase>
    {
        #region Overrides

        public override void Drop(MockupLineBase element, Vector2D point)
        {
            base.Drop(element, point);
            // The extent along Orientation is tripled after base.Drop, for example from 40 to 120,
            // and 20 is passed as the other component.
            element.Size = new Vector2D(element.Orientation, element.Size[element.Orientation] * 3, 20);
        }

        #endregion
    }
}
