/*
 * A diode that also draws two small arrows pointing toward the body.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [StoredClass("Circuits.PhotoDiode")]
    public class PhotoDiode : DiodeBase
    {
        #region Constructor

        public PhotoDiode(): base()
        {

        }
        #endregion

        protected override void DrawElement(IDrawingContext context, Pen pen)
        {
            base.DrawElement(context, pen);
            // The start and end are swapped compared with the outward pair, so the heads land at
            // (3, -3) and point inward. The arrows use PS and do not rotate.
            DrawDArrow(context, PS(6, -6), PS(3, -3), SizeStep, pen);
        }
    }
}
