/*
 * Supplies a seven-point polygon to PolygonBase, which draws it and derives its ports from it. The
 * points run clockwise from the top apex. DisplacementX, clamped to 0..0.5, pulls the bottom
 * corners in from the sides and places the upper shoulders. DisplacementY, clamped to 0..1, sets
 * the height of the side vertices. All points are computed fresh from Size on every call.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [StoredClass("Diagrams.Heptagon")]
    public class Heptagon : PolygonBase
    {
        public static readonly AutomatedPropertyKey DisplacementXPropertyKey = new AutomatedPropertyKey();

        [UpdatesVisuals]
        [UpdateConnections]
        [AutomatedProperty(IsNotNull = true , DefaultValue = .2)]
        public double DisplacementX
        {
            get { return (double) GetValue(DisplacementXPropertyKey); }
            set { SetValue(DisplacementXPropertyKey,value);}
        }

        public double RelativeDisplacementX
        {
            get { return MathUtilities.Clamp(DisplacementX,0,.5); }
            set { DisplacementX = MathUtilities.Clamp(value, 0,.5); }
        }

        public static readonly AutomatedPropertyKey DisplacementYPropertyKey = new AutomatedPropertyKey();

        [UpdatesVisuals]
        [AutomatedProperty(IsNotNull = true, DefaultValue = .7)]
        [UpdateConnections]
        public double DisplacementY
        {
            get { return (double)GetValue(DisplacementYPropertyKey); }
            // Unlike DisplacementX, this setter clamps the value before storing it.
            set { SetValue(DisplacementYPropertyKey, MathUtilities.Clamp(value, 0,1)); }
        }

        public double RelativeDisplacementY
        {
            get { return MathUtilities.Clamp(DisplacementY ,0,1); }
            set { DisplacementY = MathUtilities.Clamp(value, 0, 1); }
        }

        public override Vector2D[] GetPoints()
        {
            // Despite its name, absY is a horizontal offset: one third of the X displacement. With
            // Size (300, 150), X .2 and Y .7, absY is 20 and absYDown is 35.
            var absY = RelativeDisplacementX * Size.X/3;
            var absYDown = RelativeDisplacementY * Size.Y/3;

            // With those values the points are (150,0), (280,35), (300,105), (240,150), (60,150),
            // (0,105) and (20,35). PolygonBase therefore finds a bottom edge and puts its bottom
            // port at the middle of that edge. The top, left and right ports go on single
            // vertices.
            return new[]
            {
                new Vector2D(
                    Size.X/2,
                    0),
                new Vector2D(
                    Size.X - absY,
                    absYDown),

                new Vector2D(
                    Size.X,
                    RelativeDisplacementY * Size.Y),
                new Vector2D(
                    Size.X*(1 - RelativeDisplacementX),
                    Size.Y),
                new Vector2D(
                    Size.X*RelativeDisplacementX,
                    Size.Y),
                new Vector2D(
                    0,
                    RelativeDisplacementY * Size.Y),
                new Vector2D(
                    absY,
                    absYDown),
            };
        }
    }
}
