/*
 * Draws a ground symbol on an 8 by 8 footprint: a stem and three horizontal bars that get shorter.
 * It keeps the top port that Ground registers.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [StoredClass("Circuits.EarthGround")]
    public class EarthGround : Ground
    {
        #region Constructor

        public EarthGround()
        {
        }

        #endregion

        #region Overrides of CircuitElementBase

        protected override Vector2D ElementSize
        {
            get { return new Vector2D(8,8); }
        }

        protected override void DrawElement(IDrawingContext context, Pen pen)
        {
        // _|_   
            context.DrawLine(P(0, -4), P(0, 1), pen);
            // The bars are 8, 6 and 4 units wide and are spaced 1.5 units apart, reaching the
            // footprint edge at y = 4.
            context.DrawLine(P(-4, 1), P(4, 1), pen);
            context.DrawLine(P(-3, 2.5), P(3, 2.5), pen);
            context.DrawLine(P(-2, 4), P(2, 4), pen);
        }

        #endregion
    }
}
