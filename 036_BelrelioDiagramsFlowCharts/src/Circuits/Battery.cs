/*
 * Draws a cell symbol on a 10 by 12 footprint: two leads, a short plate and a tall plate, plus a
 * minus mark on the short side and a plus mark on the tall side. The leads run out to x = ±5,
 * which is where the linear base puts the in and out ports for a width of 10.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [StoredClass("Circuits.Battery")]
    public class Battery: CircuitLinearElement
    {
        #region Public interface

        #endregion

        #region Constructor

        public Battery(): base()
        {
        }

        #endregion

        protected override Vector2D ElementSize
        {
            get { return new Vector2D(10,12); }
        }

        protected override void DrawElement(IDrawingContext context, Pen pen)
        {
        //   __-------__
            context.DrawLine(P(-5,0), P(-0.75,0), pen);

        //   |
            context.DrawLine(P(-0.75,-2.5), P(-0.75,2.5), pen);

        //       |
        //   ----|
            context.DrawLine(P(0.75,-4), P(0.75,4), pen);

        //            __
        //       ----|
            context.DrawLine(P(5,0), P(0.75,0), pen);

        //   -  
            context.DrawLine(P(-4,-3), P(-2,-3), pen);

        //    |
        //    -
            context.DrawLine(P(3,-4), P(3,-2), pen);

        //   ---
            context.DrawLine(P(4,-3), P(2,-3), pen);
        }
    }
}
