/*
 * Draws a heart from two cubic Bézier curves. The first runs from the bottom centre up to a dip at
 * the top centre, and the second returns to the bottom centre. TopIndent sets the depth of the dip
 * as a fraction of the height, clamped to 0..1. The left, right and top ports are computed from
 * the current Size and indent, so they follow the drawn outline.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [StoredClass("Diagrams.Heart")]
    public class Heart : TextBlockBase
    {
        public static readonly AutomatedPropertyKey TopIndentPropertyKey = new AutomatedPropertyKey();

        [UpdatesVisuals]
        [UpdateConnections]
        [AutomatedProperty(IsNotNull = true, DefaultValue = .2)]
        public double TopIndent
        {
            get { return (double) GetValue(TopIndentPropertyKey); }
            set { SetValue(TopIndentPropertyKey, value); }
        }

        public double RelativeTopIndent
        {
            get { return MathUtilities.Clamp(TopIndent, 0, 1); }
            set { TopIndent = MathUtilities.Clamp(value, 0, 1); }
        }
        protected override void DrawContent(IDrawingContext context)
        {
            var w = Size.X;
            var h = Size.Y;
            var absY = RelativeTopIndent*Size.Y;
            // The lobes get their height from control points that lie above the box (p1 and p2 are
            // negative) and outside it at x -w/2 and 1.5w. For example, with h 90 and indent .2:
            // absY is 18, p1 is -30 and p2 is -24.
            var p1 = -h/3;
            var p2 = (p1 - absY)/2;
            var ctrlPoints = new[]
            {
                new Vector2D(w/2, h), new Vector2D(-w/2, h/3),
                new Vector2D(w/4, p2), new Vector2D(w/2, absY),
                new Vector2D( 3 * w/4, p2), new Vector2D(w + w/2, h/3)
            };
            var pg = new DrawingPathGeometry{StartPoint=ctrlPoints[0]};
            pg.AddCubicBezier(ctrlPoints[1], ctrlPoints[2], ctrlPoints[3]);
            // The second curve mirrors the first around x = w/2 and ends back at ctrlPoints[0],
            // which closes the outline.
            pg.AddCubicBezier(ctrlPoints[4], ctrlPoints[5], ctrlPoints[0]);
            this.DrawGeometry(context, pg);
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            RegisterPort(leftPortName, () => new Vector2D(0, Size.Y/3), 180);
            RegisterPort(rightPortName, () => new Vector2D(Size.X, Size.Y/3), 0);
            // The top port uses the same clamped indent as absY in DrawContent, so it stays on the
            // dip.
            RegisterPort(topPortName, () => new Vector2D(Size.X/2, RelativeTopIndent*Size.Y), 270);
        }
    }
}
