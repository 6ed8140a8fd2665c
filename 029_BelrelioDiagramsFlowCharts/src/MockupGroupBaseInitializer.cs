using System.Windows;
using Belrelio.Diagrams;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Initializer for MockupGroupBase.
    /// </summary>
    [Drawing.Initializer(typeof(MockupGroupBase))]
    public class MockupGroupBaseInitializer : Initializer<MockupGroupBase>
    {
        /// <summary>
        /// Drops the specified element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="point">The point.</param>
        public override void Drop(MockupGroupBase element, Vector2D point)
        {
            base.Drop(element, point);
            // Set after the base drop so the base setup cannot overwrite it.
            element.ShowArrows = true;
        }
    }
}
