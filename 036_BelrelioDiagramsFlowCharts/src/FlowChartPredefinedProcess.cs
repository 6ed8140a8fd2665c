/*
 * A predefined-process box: a rectangle with two vertical lines, each inset by AbsoluteP1 from its
 * side.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass ("FlowCharts.PredefinedProcess")]
    public class FlowChartPredefinedProcess:TextBlockBase
    {
        public override Margins TextMargins
        {
            // Two margins grow with the inset (P1 10 gives 14) and the other two stay at 4.
            get { return new Margins (AbsoluteP1 + 4, AbsoluteP1 + 4, 4, 4); }
        }

        [UpdatesVisuals]
        [AutomatedProperty(DefaultValue = 10.0, IsNotNull = true)]
        public double P1
        {
            get { return (double)GetValue(P1PropertyKey); }
            set { SetValue(P1PropertyKey, value); }
        }

        /// <summary>
        /// P1 is clamped to [0, Size.X] on both read and write. Example: width 30 with P1 20 draws
        /// the inner lines at x=20 and x=10.
        /// </summary>
        public double AbsoluteP1
        {
            get { return MathUtilities.Clamp(P1,0,Size.X); }
            set { P1 = MathUtilities.Clamp(value,0,Size.X); }
        }

        public static readonly AutomatedPropertyKey P1PropertyKey = new AutomatedPropertyKey();

        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawRectangle (context, Vector2D.Empty, Size, 0);
            this.DrawLine (context, new Vector2D (AbsoluteP1, 0), new Vector2D (AbsoluteP1, Size.Y));
            this.DrawLine (context, new Vector2D (Size.X - AbsoluteP1, 0), new Vector2D (Size.X - AbsoluteP1, Size.Y));
        }
    }
}
