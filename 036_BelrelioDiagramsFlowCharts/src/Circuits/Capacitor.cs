/*
 * Draws a two-plate capacitor on an 8 by 12 footprint, with two stored flags that add extra marks.
 * IsVariable adds a diagonal arrow across the symbol and IsElectrolytic adds a plus sign by the
 * left plate. Both flags carry UpdatesVisuals, so changing either one redraws the element. The
 * ports come from the linear base at x = ±4.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [StoredClass("Circuits.Capacitor")]
    public class Capacitor: CircuitLinearElement        
    {
        #region Static constructor and accessors

        /// <summary>
        /// Storage keys for the two flags. Each key is read and written through GetValue and
        /// SetValue on the matching property.
        /// </summary>
        public static readonly AutomatedPropertyKey IsElectrolyticPropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey IsVariablePropertyKey = new AutomatedPropertyKey();

        #endregion

        #region Constructor

        public Capacitor() : base()
        {          
        }

        #endregion

        #region Public interface

        [UpdatesVisuals, AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        public bool IsElectrolytic
        {
            get { return (GetValue(IsElectrolyticPropertyKey)); }
            set { SetValue(IsElectrolyticPropertyKey, value); }
        }

        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        [UpdatesVisuals]
        public bool IsVariable
        {
            get { return (GetValue(IsVariablePropertyKey)); }
            set { SetValue(IsVariablePropertyKey, value); }
        }

        #endregion

        protected override Vector2D ElementSize
        {
            get { return new Vector2D(8, 12); }
        }

        protected override void DrawElement(IDrawingContext context, Pen pen)
        {
        //   __------__
            context.DrawLine(P(-4, 0), P(-0.75, 0), pen);

        //   |
            context.DrawLine(P(-0.75, -4), P(-0.75, 4), pen);

        //       |
        //       |__
            context.DrawLine(P(0.75, -4), P(0.75, 4), pen);

        //         __
        //       --|
            context.DrawLine(P(4, 0), P(0.75, 0), pen);
            
            if (IsVariable)
            {
                // The arrow runs from (-6, 6) to (6, -6) in element units, corner to corner across
                // the 12 unit height, so it passes through the plates. Its head is 3 units long
                // and 18 degrees (π/10) to each side.
                DrawArrow(context, P(-6,6), P(6,-6), pen, 3, Math.PI / 10);
            }

            if (IsElectrolytic)
            {
                // DrawPlus takes an already transformed point, and its arms are SizeStep long
                // along the screen axes, so the sign keeps its upright shape when the element is
                // rotated.
                DrawPlus(context, P(-3, -3), pen);
            }            
        }
    }
}
