using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("FlowCharts.SwimlaneSeparator")]
    public class SwimlaneSeparator : LinePrimitive
    {
        public SwimlaneSeparator()
        {
            // Dotted by default. The pattern can still be changed after construction.
            StrokePattern = LinePattern.Dot;
        }

        /// <summary>
        /// Layout ignores this element's size.
        /// </summary>
        public override LayoutElementIgnoreKind LayoutElementIgnoreKind => LayoutElementIgnoreKind.Size;
    }
}
