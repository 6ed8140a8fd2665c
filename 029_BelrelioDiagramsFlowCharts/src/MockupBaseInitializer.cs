using Belrelio.Diagrams;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Initializer for MockupBase.
    /// </summary>
    [Drawing.Initializer(typeof(MockupBase))]
    public class MockupBaseInitializer : Initializer<MockupBase>
    {
        /// <summary>
        /// Drops the specified element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="point">The point.</param>
        public override void Drop(MockupBase element, Vector2D point)
        {
            base.Drop(element, point);
            // The font size is given in points and stored in pixels, so 12 pt is converted before
            // it is assigned.
            element.FontSize = MeasureUnit.ConvertTo(MeasureUnit.Point, MeasureUnit.Pixel, 12);
        }
    }
}
