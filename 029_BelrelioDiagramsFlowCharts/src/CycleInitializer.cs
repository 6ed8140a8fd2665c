using Belrelio.Diagrams;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Initializer for Cycle.
    /// </summary>
    [Drawing.Initializer(typeof(Cycle))]
    public class CycleInitializer : Initializer<Cycle>
    {
        /// <summary>
        /// Drops the specified element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="point">The point.</param>
        public override void Drop(Cycle element, Belrelio.Vector2D point)
        {
            // The base drop is not called; the center is placed at the drop point directly.
            element.Center = point;
            // Enlarges the default radius sevenfold so a dropped cycle is a usable size.
            element.Radius *= 7;
        }
    }
}
