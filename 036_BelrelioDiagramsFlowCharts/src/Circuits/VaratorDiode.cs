/*
 * A diode with a double bar, which also breaks the lead so that it does not run through the gap
 * between the two bars.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [StoredClass("Circuits.VaratorDiode")]
    public class VaratorDiode : DiodeBase
    {
        #region Public interface

        #endregion

        #region Constructor
        public VaratorDiode()
        {

        }
        
        #endregion

        protected override void DrawCon(IDrawingContext context, Pen pen)
        {
            // The lead stops at the first bar at x = 2 and starts again at the second bar at x =
            // 3.
            context.DrawLine(P(-4, 0), P(2, 0), pen);
            context.DrawLine(P(3, 0), P(4, 0), pen);
        }

        protected override void DrawSlash(IDrawingContext context, Pen pen)
        {
//             ||
            context.DrawLine(P(2, -2), P(2, 2), pen);
            // The second bar sits 1 unit beyond the first, at x = 3.
            context.DrawLine(P(3, -2), P(3, 2), pen);
        }
    }
}
