/*
 * Draws a plus-shaped cross filling the shape's bounds. DisplacementX and DisplacementY give the
 * size of each corner notch as a fraction of width and height. The Relative properties clamp those
 * fractions to 0 to 0.5, and the Absolute properties convert them to and from units of Size.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [StoredClass("Diagrams.GreekCross")]
    public class GreekCross : TextBlockBase
    {
        /// <summary>
        /// Defaults to 0.4 of the width and is stored unclamped. Readers go through
        /// RelativeDisplacementX.
        /// </summary>
        public static readonly AutomatedPropertyKey DisplacementXPropertyKey = new AutomatedPropertyKey();
        [UpdatesVisuals]
        [AutomatedProperty(DefaultValue = 0.4, IsNotNull = true)]
        public double DisplacementX
        {
            get
            {
                return (double)GetValue(DisplacementXPropertyKey);
            }
            set
            {
                SetValue(DisplacementXPropertyKey, value);
            }
        }

        /// <summary>
        /// Clamps to 0 to 0.5. At 0.5 the two notches meet, so the vertical arm has zero width.
        /// </summary>
        public double RelativeDisplacementX
        {
            get
            {
                return MathUtilities.Clamp(DisplacementX, 0, 0.5);
            }
            set
            {
                DisplacementX = MathUtilities.Clamp(value, 0, 0.5);
            }
        }

        public double AbsoluteDisplacementX
        {
            get
            {
                return Size.X * RelativeDisplacementX;
            }
            set
            {
                // When the width is zero or nearly zero, the division would not be meaningful, so
                // the assignment is dropped.
                if (Size.X > 1e-9)
                {
                    RelativeDisplacementX = value / Size.X;
                }
            }
        }

        public static readonly AutomatedPropertyKey DisplacementYPropertyKey = new AutomatedPropertyKey();
        [UpdatesVisuals]
        [AutomatedProperty(DefaultValue = 0.4, IsNotNull = true)]
        public double DisplacementY
        {
            get
            {
                return (double)GetValue(DisplacementYPropertyKey);
            }
            set
            {
                SetValue(DisplacementYPropertyKey, value);
            }
        }

        public double RelativeDisplacementY
        {
            get
            {
                return MathUtilities.Clamp(DisplacementY, 0, 0.5);
            }
            set
            {
                DisplacementY = MathUtilities.Clamp(value, 0, 0.5);
            }
        }

        public double AbsoluteDisplacementY
        {
            get
            {
                return Size.Y * RelativeDisplacementY;
            }
            set
            {
                if (Size.Y > 1e-9)
                {
                    RelativeDisplacementY = value / Size.Y;
                }
            }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            // With Size 100×80 and both fractions at 0.4, dx is 40 and dy is 32. Each arm is then
            // 20 wide or 16 tall.
            double w = Size.X, h = Size.Y;
            double dx = w * RelativeDisplacementX, dy = h * RelativeDisplacementY;
            // Lists the twelve corners in order around the outline. It starts at the upper-left
            // inner corner, goes out along the left arm, then continues around the bottom, right
            // and top arms.
            Vector2D[] corners = {
            new Vector2D(dx, dy), new Vector2D(0, dy), new Vector2D(0, h - dy), new Vector2D(dx, h - dy),
            new Vector2D(dx, h), new Vector2D(w - dx, h), new Vector2D(w - dx, h - dy), new Vector2D(w, h - dy),
            new Vector2D(w, dy), new Vector2D(w - dx, dy), new Vector2D(w - dx, 0), new Vector2D(dx, 0),
            };
            this.DrawPolygon(context, corners);
        }
    }
}
