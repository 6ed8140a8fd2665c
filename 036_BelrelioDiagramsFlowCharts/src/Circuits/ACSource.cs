/*
 * Draws a source symbol made of a lead-and-circle outline with an S-shaped curve inside, on a 10
 * by 8 footprint, using the two end ports of the linear base.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [StoredClass("Circuits.ACSource")]
    public class ACSource : CircuitLinearElement
    {
        #region Public interface
        
        #endregion

        #region Constructor

        public ACSource()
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
            // The curve is centred on Position with radius 3 passed straight to DrawS, so it is
            // neither multiplied by SizeStep nor turned by Rotation, unlike the points from P.
            DrawS(context, Position, 3, pen); 
        }
    }
}
