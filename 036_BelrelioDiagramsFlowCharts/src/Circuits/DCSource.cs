/*
 * Draws a source symbol made of a lead-and-circle outline, with a minus mark on the left and a
 * plus mark on the right, on a 10 by 8 footprint. The linear base places the ports at ±5.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [StoredClass("Circuits.DCSource")]
    public class DCSource: CircuitLinearElement
    {
        #region Public interface          

        #endregion

        #region Constructor

        public DCSource()
        {

        }

        #endregion

        protected override Vector2D ElementSize
        {
            get { return new Vector2D(10,8); }
        }

        protected override void DrawElement(IDrawingContext context, Pen pen)
        {
            DrawSmallCircle(context, pen, Fill);
            
        //  --\
            context.DrawLine(P(-3, 0), P(-1, 0), pen);

            // This vertical tick crosses the right segment at (2, 0), and together they form the
            // plus mark.
            context.DrawLine(P(2, 1), P(2,-1), pen);

        //      \--
            context.DrawLine(P(3, 0), P(1, 0), pen);
        }
    }
}
