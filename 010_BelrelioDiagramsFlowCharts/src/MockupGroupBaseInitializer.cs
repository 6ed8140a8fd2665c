/*
 * Turns on ShowArrows for every dropped MockupGroupBase, after the base drop logic.
 */
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Belrelio.Drawing.Initializer(typeof(MockupGroupBase))]
    public class MockupGroupBaseInitializer : Belrelio.Drawing.Initializer<MockupGroupBase>
    {
        #region Overrides

        public override void Drop(MockupGroupBase element, Vector2D point)
        {
            base.Drop(element, point);
            element.ShowArrows = true;
        }

        #endregion
    }
}
