/*
 * Sets the font size of every dropped MockupBase to 12 points, converted to pixels.
 */
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Belrelio.Drawing.Initializer(typeof(MockupBase))]
    public class MockupBaseInitializer : Belrelio.Drawing.Initializer<MockupBase>
    {
        #region Overrides

        public override void Drop(MockupBase element, Vector2D point)
        {
            base.Drop(element, point);
            // Because this runs after base.Drop, it overrides any font size the base set. The
            // value is stored in pixels.
            element.FontSize = MeasureUnit.ConvertTo(MeasureUnit.Point, MeasureUnit.Pixel, 12);
        }

        #endregion
    }
}
