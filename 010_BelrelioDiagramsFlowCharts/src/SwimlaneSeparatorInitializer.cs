/*
 * When a separator is dropped, stretches it fivefold about its own midpoint and centres it on the
 * drop point.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Provides an initializer for the <see cref="SwimlaneSeparator"/> class.
    /// </summary>
    [Initializer(typeof(SwimlaneSeparator))]
    public class SwimlaneSeparatorInitializer : Initializer<SwimlaneSeparator>
    {
        public override void Drop(SwimlaneSeparator element, Vector2D point)
        {
            var center = (element.StartPoint + element.EndPoint) / 2;

            element.StartPoint = point + (element.StartPoint - center) * 5;
            element.EndPoint = point + (element.EndPoint - center) * 5;
        }
    }
}
