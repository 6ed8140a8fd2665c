using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a multi-in decision node in a TQM (Total Quality Management) flowchart.
    /// </summary>
    [StoredClass("Tqm.MultiInDecision")]
    public class TqmMultiInDecision : TqmDecision
    {
        /// <summary>
        /// Draws the content of the TQM multi-in decision.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            base.DrawContent(context);
            // This vertical line runs along the left edge. It marks the side that receives the
            // extra inputs.
            this.DrawLine(context, Size.MultiplyComponents(0.0, 0.0), Size.MultiplyComponents(0.0, 1.0));
        }

        /// <summary>
        /// Registers the ports for the TQM multi-in decision flowchart element.
        /// </summary>
        protected override void RegisterPorts()
        {
            base.RegisterPorts();

            // The left ports are at 0, 0.25, 0.75 and 1.0 of the height. Index 2, the middle, is
            // skipped. Names are leftPortName plus the index, so they run 0, 1, 3 and 4.
            for (int i = 0; i < 5; ++i)
                if (i != 2)
                {
                    // This copies the loop variable so each lambda keeps its own index when it
                    // reads it later.
                    int index = i;
                    RegisterPort(leftPortName + i.ToString(), () => Size.MultiplyComponents(new Vector2D(0, 0.25 * index)), 180.0);
                }
        }
    }
}
