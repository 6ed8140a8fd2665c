/*
 * A diode that also draws two small arrows pointing away from the body.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [StoredClass("Circuits.LED")]
    public class LED: DiodeBase
    {
        #region Constructor

        public LED()
        {
        }

        #endregion

        protected override void DrawElement(IDrawingContext context, Pen pen)
        {
            base.DrawElement(context, pen);
            // Each arrow's head is at the end point (6, -6), so the arrows point outward. The
            // arrows use PS and do not rotate with the element.
            DrawDArrow(context, PS(3, -3), PS(6, -6), SizeStep, pen);
        }
    }
}
