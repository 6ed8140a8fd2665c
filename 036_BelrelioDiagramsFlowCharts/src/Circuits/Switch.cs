/*
 * Draws a switch as a lever hinged at (-4,0) between two short leads, closed or open according to
 * IsOn, with an optional push button. FlipElement only chooses which side of the axis the lever
 * and button go to, through the sign mul.
 */
using Belrelio.Diagrams.FlowCharts.Decorators.Annotations;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [StoredClass("Circuits.Switch")]
    public class Switch : CircuitLinearElement
    {
        public static readonly AutomatedPropertyKey IsOnPropertyKey = new AutomatedPropertyKey();
        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        [UpdatesVisuals]
        public bool IsOn
        {
            get { return (bool)GetValue(IsOnPropertyKey); }
            set { SetValue(IsOnPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey ShowButtonPropertyKey = new AutomatedPropertyKey();
        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        [UpdatesVisuals]
        public bool ShowButton
        {
            get { return (bool)GetValue(ShowButtonPropertyKey); }
            set { SetValue(ShowButtonPropertyKey, value); }
        }

        protected override Vector2D ElementSize
        {
            get { return new Vector2D(12, 4); }
        }

        /// <summary>
        /// f is +1 or -1 and sets the direction in which the button grows from pos. Two stems run
        /// from pos to pos.Y-3f, short sides run from 3f to 4f at x±2, and a cap joins them at
        /// pos.Y-4f.
        /// </summary>
        private void DrawPushButton(IDrawingContext context, Drawing.Pen pen, Vector2D pos, double f)
        {
            context.DrawLine(P(pos.X - 1, pos.Y), P(pos.X - 1, pos.Y - f * 3), pen);
            context.DrawLine(P(pos.X + 1, pos.Y), P(pos.X + 1, pos.Y - f * 3), pen);
            context.DrawLine(P(pos.X - 2, pos.Y - f * 3), P(pos.X - 2, pos.Y - f * 4), pen);
            context.DrawLine(P(pos.X + 2, pos.Y - f * 3), P(pos.X + 2, pos.Y - f * 4), pen);
            context.DrawLine(P(pos.X - 2, pos.Y - f * 4), P(pos.X + 2, pos.Y - f * 4), pen);
        }

        protected override void DrawElement(IDrawingContext context, Drawing.Pen pen)
        {
            // With FlipElement false, mul is -1 and the lever goes to negative y; setting
            // FlipElement mirrors the whole drawing across the axis.
            int mul = FlipElement ? 1 : -1;
            context.DrawLine(P(-6, 0), P(-4, 0), pen);
            
            if (IsOn)
            {
                // Closed: the lever reaches (5, 2*mul), passing the contact post at x=4 that runs
                // from (4, 3*mul) to the axis.
                context.DrawLine(P(-4, 0), P(5, mul*2), pen);
                context.DrawLine(P(4, 3*mul), P(4, 0), pen);
                if (ShowButton)
                {
                    // With mul = -1, f is -1, so the stems run from the axis to y=3 and the cap is
                    // at y=4.
                    DrawPushButton(context, pen, new Vector2D(0, 0), mul);
                }
            }
            else
            {
                // Open: the lever ends at (4, 3*mul) and no contact post is drawn.
                context.DrawLine(P(-4, 0), P(4, mul * 3), pen);
                if (ShowButton)
                {
                    // With mul = -1, the button starts at y=-3 with f = 1, so the stems run to
                    // y=-6 and the cap is at y=-7.
                    DrawPushButton(context, pen, new Vector2D(0, 3*mul), - mul);
                }
            }
            // The right lead runs from 4 to 6, mirroring the left lead from -6 to -4.
            context.DrawLine(P(6, 0), P(4, 0), pen);
        }
    }
}
