/*
 * Draws an antenna mark on an 8 by 8 footprint and gives it a single port at the foot of its
 * vertical mast.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [StoredClass("Circuits.Aerial")]
    public class Aerial: CircuitElementBase
    {
        protected const string inPortName = "in";

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // The relative point (0, 4) is the midpoint of one edge of the 8 by 8 box, where the
            // mast drawn below ends. The port direction is 90 degrees plus the element Rotation.
            RegisterPort(inPortName, new Vector2D(0, 4), 90);
        }

        protected override Vector2D ElementSize
        {
            get { return new Vector2D(8,8); }
        }

        protected override void DrawElement(IDrawingContext context, Pen pen)
        {    
        //   |
            context.DrawLine(P(0,4), P(0,-4), pen);

        //   /  
            context.DrawLine(P( 0,-1), P(3,-4), pen);

        //       /
        //  \  /
            context.DrawLine(P( 0,-1), P(-3,-4), pen);
        }
    }
}
