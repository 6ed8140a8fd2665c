/*
 * On drop, moves the separator so its midpoint lands on the drop point and stretches it fivefold
 * about that midpoint.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Initializer for SwimlaneSeparator.
    /// </summary>
    [Drawing.Initializer(typeof(SwimlaneSeparator))]
    public class SwimlaneSeparatorInitializer : Initializer<SwimlaneSeparator>
    {
        public override void Drop(SwimlaneSeparator element, Vector2D point)
        {
            // Example: ends (0,0) and (10,0) dropped at (100,100) become (75,100) and (125,100).
            Vector2D center = (element.StartPoint + element.EndPoint) / 2;
            var a = point + (element.StartPoint - center) * 5;
            var b = point + (element.EndPoint - center) * 5;
            element.StartPoint = a;
            element.EndPoint = b;
        }

    }
}
