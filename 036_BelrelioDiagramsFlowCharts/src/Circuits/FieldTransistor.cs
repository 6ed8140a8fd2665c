/*
 * Draws a field transistor symbol in a 16 by 16 element and adds three named ports to those of the
 * base class. The port offsets match the ends of the drawn leads, and IsPNP chooses which way the
 * arrow points.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    /// <summary>
    /// An N or P type field transistor.
    /// </summary>
    [StoredClass("Circuits.FieldTransistor")]
    public class FieldTransistor: TransistorBase
    {
        protected const string aPortName = "a";
        protected const string bPortName = "b";
        protected const string cPortName = "c";

        protected override void RegisterPorts()
        {
            //The x offset of b and c port
            int bcXOffset = 2;

            // Base ports are registered first, then a, b and c. Ports b and c share x offset 2 so
            // they meet the vertical leads drawn at x = 2.
            base.RegisterPorts();
            // An offset of 8 puts each port on the edge of the 16 by 16 size returned below.
            RegisterPort(aPortName, new Vector2D(-8, 0), 180);
            RegisterPort(bPortName, new Vector2D(bcXOffset, -8), 270);
            RegisterPort(cPortName, new Vector2D(bcXOffset, 8), 90);
        }

        protected override Vector2D ElementSize
        {
            get
            {
                return new Vector2D(16, 16);
            }
        }

        /// <summary>
        /// Draws the element in the actual position and size
        /// </summary>
        /// <param name="context">The context to draw in</param>
        protected override void DrawElement(IDrawingContext context, Pen pen)
        {
            if (ShowEnvelope)
            {
                DrawEnvelope(context, 5, pen, Fill);
            }
            context.DrawLine(P(0, 3), P(0, -3), pen);
            context.DrawLine(P(0, 2), P(2, 2), pen);
            context.DrawLine(P(0, -2), P(2, -2), pen);
            context.DrawLine(P(2, 2), P(2, 8), pen);
            context.DrawLine(P(2, -2), P(2, -8), pen);
            context.DrawLine(P(-8, 0), P(0, 0), pen);
            // With IsPNP the arrow runs from (0,0) to (-4,0), away from the bar. Otherwise it runs
            // from (-4,0) to (0,0), toward the bar. Either way it lies on the lead from a.
            if (IsPNP)
            {
                DrawArrow(context, P(0, 0), P(-4, 0), pen, 3, Math.PI / 10);
            }
            else
            {
                DrawArrow(context, P(-4, 0), P(0, 0), pen, 3, Math.PI / 10);
            }
        }



        
    }
}
