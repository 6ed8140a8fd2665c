/*
 * A rectangle element drawn from the origin to Size. Its corner radius comes from the styled
 * CornerRadius, limited to half the width.
 */
namespace Belrelio.Diagrams
{
    [Belrelio.Serialization.StoredClass("Diagrams.Rectangle")]
    public class RectanglePrimitive : RectangleBase
    {
        public static readonly AutomatedPropertyKey CornerRadiusPropertyKey = new AutomatedPropertyKey();

        [Styled(typeof(Belrelio.Drawing.ISupportCornerRounding))]
        [AutomatedProperty(DefaultValue = 0d, IsNotNull = true)]
        [IsNotNegative]
        [UpdatesVisuals]
        public double CornerRadius
        {
            get { return (double)this.GetValue(RectanglePrimitive.CornerRadiusPropertyKey); }
            set { this.SetValue(RectanglePrimitive.CornerRadiusPropertyKey, value); }
        }

        public double AbsoluteCornerRadius
        {
            // The upper limit uses only the width. With Size (100, 40), a radius of 30 stays 30,
            // while 70 becomes 50.
            get { return MathUtilities.Clamp(CornerRadius, 0, Size.X/2); }
            set { CornerRadius = MathUtilities.Clamp(value, 0, Size.X / 2); }
        }

        protected override void DrawContent(Belrelio.Drawing.IDrawingContext context)
        {
            // Passes the clamped radius, so a larger stored CornerRadius leaves the stored value
            // unchanged but draws with the limit.
            this.DrawRectangle(context, Vector2D.Empty, Size, AbsoluteCornerRadius);
        }
    }
}
