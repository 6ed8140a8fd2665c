using Belrelio.Serialization;
using System.Runtime.CompilerServices;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents an inspection measurement in a TQM (Total Quality Management) flowchart.
    /// </summary>
    [StoredClass("Tqm.InspectionMeasurement")]
    public class TqmInspectionMeasurement : SquareTextBlockBase
    {
        /// <summary>
        /// Draws the content of the TqmInspectionMeasurement shape.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // This is an unfilled full square with no inner detail.
            DrawFullSquare(context);
        }
    }
}
