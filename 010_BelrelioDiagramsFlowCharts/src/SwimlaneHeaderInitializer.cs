using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Provides an initializer for the <see cref="SwimlaneHeader"/> class.
    /// </summary>
    [Initializer(typeof(SwimlaneHeader))]
    public class SwimlaneHeaderInitializer : Initializer<SwimlaneHeader>
    {
        /// <summary>
        /// Toolbox previews are drawn small; dropping enlarges the header tenfold and centres it on
        /// the drop point, e.g. a 12x32 preview becomes 120x320 with its middle at the cursor.
        /// </summary>
        public override void Drop(SwimlaneHeader element, Vector2D point)
        {
            element.Size *= 10;
            element.Location = point - element.Size / 2;
        }
    }
}
