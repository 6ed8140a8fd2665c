/*
 * A diode whose bar is replaced by a polyline with short hooks bent back at both ends.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [StoredClass("Circuits.SchottkyDiode")]
    public class SchottkyDiode : DiodeBase
    {
        #region Constructor

        public SchottkyDiode()
        {

        }
        
        #endregion

        protected override void DrawSlash(IDrawingContext context, Pen pen)
        {
        //    /7
            context.DrawPolyline(new[] { P(1, -1.5), P(1, -2), P(2, -2), P(2, 2), P(3, 2), P(3, 1.5) }, pen);
        }
    }
}
