using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a multi-output decision node in a Total Quality Management (TQM) flowchart.
    /// </summary>
    [StoredClass("Tqm.MultiOutDecision")]
    public class TqmMultiOutDecision : TqmDecision
    {
        /// <summary>
        /// Draws the content of the TQM multi-out decision flowchart element.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            base.DrawContent(context);
            // This vertical line runs along the right edge, on the side where the extra outputs
            // leave.
            this.DrawLine(context, Size.MultiplyComponents(1.0, 0.0), Size.MultiplyComponents(1.0, 1.0));
        }

        /// <summary>
        /// Registers the ports of the flow chart element.
        /// </summary>
        protected override void RegisterPorts()
        {
            base.RegisterPorts();

            // The right ports are at 0, 0.25, 0.75 and 1.0 of the height, and the middle index 2
            // is skipped. Names are rightPortName with suffixes 0, 1, 3 and 4.
            for (int i = 0; i < 5; ++i)
                if (i != 2)
                {
                    // A copy is needed so each deferred lambda captures its own value of index.
                    int index = i;
                    RegisterPort(rightPortName + i.ToString(), () => Size.MultiplyComponents(new Vector2D(1.0, 0.25 * index)), 0.0);
                }
        }
    }
}
