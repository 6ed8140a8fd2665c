/*
 * A diode whose bar is replaced by a bracket shape that opens toward the triangle.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [StoredClass("Circuits.TunnelDiode")]
    public class TunnelDiode : DiodeBase
    {
        #region Constructor

        public TunnelDiode()
        {

        }
        
        #endregion

        protected override void DrawSlash(IDrawingContext context, Pen pen)
        {
        //   = /"
            context.DrawPolyline(new[] { P(1, -2), P(2, -2), P(2, 2), P(1, 2) }, pen);
        }
    }
}
