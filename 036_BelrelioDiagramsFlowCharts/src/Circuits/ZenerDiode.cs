/*
 * A diode whose bar has a single hook bent toward the triangle at the top.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [StoredClass("Circuits.ZenerDiode")]
    public class ZenerDiode : DiodeBase
    {
        #region Public properties


        #endregion

        #region Constructor

        public ZenerDiode()
        {

        }
        
        #endregion

        protected override void DrawSlash(IDrawingContext context, Pen pen)
        {
        //    | 
            context.DrawPolyline(new[] { P(1, -2), P(2, -2), P(2, 2) }, pen);
        }
    }
}
