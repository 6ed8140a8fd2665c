/*
 * Scales a dropped swimlane header tenfold and centres it on the drop point without calling the
 * base drop.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Initializer( typeof( SwimlaneHeader ) )]
    public class SwimlaneHeaderInitializer : Initializer<SwimlaneHeader>
    {
        public override void Drop( SwimlaneHeader element, Vector2D point )
        {
            element.Size *= 10;
            element.Location = point - element.Size / 2;
        }
    }
}
