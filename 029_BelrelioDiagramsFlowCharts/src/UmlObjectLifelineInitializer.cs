/*
 * On drop, runs the base drop and then gives the lifeline a fixed line length of 200.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Drawing.Initializer(typeof(UmlObjectLifeline))]
    public class UmlObjectLifelineInitializer : Initializer<UmlObjectLifeline>
    {
        public override void Drop(UmlObjectLifeline element, Vector2D point)
        {
            base.Drop(element, point);
            element.AbsoluteLineLength = 200;
        }
    }
}
