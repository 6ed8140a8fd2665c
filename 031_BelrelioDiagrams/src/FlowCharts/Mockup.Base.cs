/*
 * On drop, every mockup gets a 12-point font, converted to pixels, after the base initializer has
 * run.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{

    /// <summary>
    /// Initializer for mockups
    /// </summary>
    [Initializer(typeof(MockupBase))]
    public class MockupBaseInitializer : Initializer<MockupBase>
    {
        public override void Drop(MockupBase element, Vector2D point)
        {
            base.Drop(element, point);
            // The 12 is in points; the stored FontSize is the pixel equivalent.
            element.FontSize = MeasureUnit.ConvertTo(MeasureUnit.Point, MeasureUnit.Pixel, 12.0);
        }
    }



}
