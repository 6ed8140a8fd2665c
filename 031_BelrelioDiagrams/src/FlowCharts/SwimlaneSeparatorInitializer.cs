/*
 * Stretches a dropped separator fivefold about its midpoint and moves the midpoint to the drop
 * point; for example, ends (0,0) and (10,0) dropped at (100,100) become (75,100) and (125,100).
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Initializer(typeof(SwimlaneSeparator))]
    public class SwimlaneSeparatorInitializer : Initializer<SwimlaneSeparator>
    {
        public override void Drop( SwimlaneSeparator element, Vector2D point )
        {
            var centralPoint = (element.StartPoint + element.EndPoint) / 2;
            element.StartPoint = point + (element.StartPoint - centralPoint) * 5;
            element.EndPoint = point + (element.EndPoint - centralPoint) * 5;
        }
    }
}
