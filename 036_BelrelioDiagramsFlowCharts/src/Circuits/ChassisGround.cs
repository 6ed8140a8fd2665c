/*
 * Draws a ground symbol on an 8 by 8 footprint: a stem, a horizontal bar and three slanted strokes
 * below the bar. It keeps the single top port that Ground registers.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [StoredClass("Circuits.ChassisGround")]
    public class ChassisGround : Ground
    {
        #region Constructor

        public ChassisGround()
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
            // The bar spans the full width from -4 to 4 at y = 1, where the stem ends.
            context.DrawLine(P(-4, 1), P(4, 1), pen);
            
        //     /     
            context.DrawLine(P(-2, 1), P(-5, 4), pen);

        //    /     
            context.DrawLine(P(0, 1), P(-3, 4), pen);

        //    /
            context.DrawLine(P(2, 1), P(-1, 4), pen);

        }

        #endregion
    }
}
