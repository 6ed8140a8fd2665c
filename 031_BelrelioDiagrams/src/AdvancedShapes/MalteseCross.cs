/*
 * Draws a four-armed cross as one 16-point polygon. There are four groups of four points, one per
 * arm, in the order left, bottom, right and top. Each group starts at the centre, goes to one
 * outer tip, dips inward to a notch point, and goes to the other tip. DisplacementX and
 * DisplacementY set how far the tips sit in from the corners, as fractions of width and height.
 * Bowl sets the depth of the notch. All three are clamped to 0..0.5 when read through their
 * Relative properties. The Absolute properties convert to and from pixel values. The four ports
 * sit at the notch points, which depend on Bowl alone, the one property here marked
 * UpdateConnections.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [StoredClass("Diagrams.MalteseCross")]
    public class MalteseCross : TextBlockBase
    {
        public static readonly AutomatedPropertyKey DisplacementXPropertyKey = new AutomatedPropertyKey();
      
        [UpdatesVisuals]
        [AutomatedProperty(IsNotNull = true, DefaultValue = .2)]
        public double DisplacementX
        {
            get { return (double) GetValue(DisplacementXPropertyKey); }
            set { SetValue(DisplacementXPropertyKey, value); }
        }

        public double RelativeDisplacementX
        {
            get { return MathUtilities.Clamp(DisplacementX, 0, .5); }
            set { DisplacementX = MathUtilities.Clamp(value, 0, .5); }
        }

        public double AbsoluteDisplacementX
        {
            get { return Size.X * RelativeDisplacementX; }
            // A width of 1e-9 or less ignores the write, which avoids dividing by zero. Otherwise
            // the value is converted to a fraction and clamped by RelativeDisplacementX. For
            // example, writing 50 with a width of 200 stores .25.
            set { if (Size.X > 1e-9) RelativeDisplacementX = value / Size.X; }
        }
        public static readonly AutomatedPropertyKey DisplacementYPropertyKey = new AutomatedPropertyKey();

        [UpdatesVisuals]
        [AutomatedProperty(IsNotNull = true, DefaultValue = .2)]
        public double DisplacementY
        {
            get { return (double) GetValue(DisplacementYPropertyKey); }
            set { SetValue(DisplacementYPropertyKey, value); }
        }

        public double RelativeDisplacementY
        {
            get { return MathUtilities.Clamp(DisplacementY, 0, .5); }
            set { DisplacementY = MathUtilities.Clamp(value, 0, .5); }
        }
        
        public double AbsoluteDisplacementY
        {
            get { return Size.Y * RelativeDisplacementY; }
            // Follows the same rule as AbsoluteDisplacementX, using the height.
            set { if (Size.Y > 1e-9) RelativeDisplacementY = value / Size.Y; }
        }


        public static readonly AutomatedPropertyKey BowlPropertyKey = new AutomatedPropertyKey();

        [UpdatesVisuals]
        [AutomatedProperty(IsNotNull = true, DefaultValue = .2)]
        [UpdateConnections]
        public double Bowl
        {
            get { return (double)GetValue(BowlPropertyKey); }
            set { SetValue(BowlPropertyKey, value); }
        }

        public double RelativeBowl
        {
            get { return MathUtilities.Clamp(Bowl, 0, .5); }
            set { Bowl = MathUtilities.Clamp(value, 0, .5); }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            var w = Size.X;
            var h = Size.Y;
            var middleX = w/2;
            var middleY = h/2;
            // With Size (200, 100) and all three properties at the default .2, displacementX is
            // 40, displacementY is 20, normalBowlW is 40 and normalBowlH is 20.
            var displacementX = w*RelativeDisplacementX;
            var displacementY = h*RelativeDisplacementY;
            var normalBowlW = w*RelativeBowl;
            var normalBowlH = h*RelativeBowl;
            // The repeated centre point joins the arms, so the polygon returns to the middle
            // between each pair of arms. The left arm, for example, is (100,50), (0,20), (40,50),
            // (0,80).
            var points = new[]
            {
                new Vector2D(middleX, middleY), new Vector2D(0, displacementY),
                new Vector2D(normalBowlW, middleY), new Vector2D(0, h - displacementY),

                new Vector2D(middleX, middleY), new Vector2D(displacementX, h),
                new Vector2D(middleX, h - normalBowlH), new Vector2D(w - displacementX, h),

                new Vector2D(middleX, middleY), new Vector2D(w, h - displacementY),
                new Vector2D(w - normalBowlW, middleY), new Vector2D(w, displacementY),

                new Vector2D(middleX, middleY), new Vector2D(w - displacementX, 0),
                new Vector2D(middleX, normalBowlH), new Vector2D(displacementX, 0)
            };
            this.DrawPolygon(context, points);
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // Each port matches the notch vertex of its arm. The left port at (RelativeBowl, .5)
            // of Size is the same point as (normalBowlW, middleY) in DrawContent.
            RegisterPort(leftPortName, () => Size.MultiplyComponents(new Vector2D(RelativeBowl, .5)), 180);
            RegisterPort(rightPortName, () => Size.MultiplyComponents(new Vector2D(1 - RelativeBowl, .5)), 0);
            RegisterPort(topPortName, () => Size.MultiplyComponents(new Vector2D(.5, RelativeBowl)), 270);
            RegisterPort(bottomPortName, () => Size.MultiplyComponents(new Vector2D(.5, 1 - RelativeBowl)), 90);

        }
    }
}
