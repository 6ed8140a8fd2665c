using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a swimlane separator in a flow chart.
    /// </summary>
    [StoredClass("FlowCharts.SwimlaneSeparator")]
    public class SwimlaneSeparator : LinePrimitive
    {
        public SwimlaneSeparator()
        {
            // New separators default to a dotted line. A later assignment, such as from a style,
            // can override it.
            StrokePattern = LinePattern.Dot;
        }

        /// <summary>
        /// Gets the layout element ignore kind for the SwimlaneSeparator.
        /// </summary>
        public override LayoutElementIgnoreKind LayoutElementIgnoreKind => LayoutElementIgnoreKind.NewPath;
    }
}
