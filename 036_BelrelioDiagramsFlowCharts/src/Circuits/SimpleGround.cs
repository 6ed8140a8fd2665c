/*
 * Draws the plainest ground symbol, a stem with one bar, on an 8 by 8 footprint. It uses the
 * single top port from Ground.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [StoredClass("Circuits.SimpleGround")]
    public class SimpleGround : Ground
    {
        #region Constructor

        public SimpleGround()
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
            // The bar spans the full footprint width at y = 1, where the stem ends.
            context.DrawLine(P(-4, 1), P(4, 1), pen);            
        }

        #endregion
    }
}
