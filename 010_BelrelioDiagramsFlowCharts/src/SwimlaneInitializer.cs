/*
 * On drop, makes a swimlane ten times larger, centres it on the drop point and sets the header to
 * 60. For example, Size (20, 10) becomes (200, 100), placed at the point minus (100, 50).
 */
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
    [Initializer(typeof(Belrelio.Diagrams.FlowCharts.Swimlane))]
    public class SwimlaneInitializer : Initializer<Belrelio.Diagrams.FlowCharts.Swimlane>
    {
        public override void Drop(Belrelio.Diagrams.FlowCharts.Swimlane element, Vector2D point)
        {
            element.Size *= 10;
            element.Location = point - element.Size / 2.0;
            element.HeaderSize = 60;
        }
    }
}
