/*
 * Draws an elliptical ring as two ellipses, the outer filling Size and the inner inset by the ring
 * width. The ring width is stored in absolute units and clamped through AbsoluteWidth.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [StoredClass("Diagrams.Ring")]
    public class Ring : TextBlockBase
    {
        public static readonly AutomatedPropertyKey WidthPropertyKey = new AutomatedPropertyKey();
        [UpdatesVisuals]
        [AutomatedProperty(DefaultValue = 20d, IsNotNull = true)]
        public double Width
        {
            get
            {
                return (double)GetValue(WidthPropertyKey);
            }
            set
            {
                SetValue(WidthPropertyKey, value);
            }
        }

        /// <summary>
        /// Clamps against half the height only, so the width never exceeds Size.Y/2.
        /// </summary>
        public double AbsoluteWidth
        {
            get
            {
                return MathUtilities.Clamp(Width, 0, Size.Y / 2);
            }
            set
            {
                Width = MathUtilities.Clamp(value, 0, Size.Y / 2);
            }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            DrawingGeometryGroup geometryGroup = new DrawingGeometryGroup();
            geometryGroup.Add(new DrawingEllipseGeometry(Vector2D.Empty, Size));
            // For Size 100×60 and Width 20, dp is (20,20), so the inner ellipse sits at (20,20)
            // with size 60×20.
            Vector2D dp = new Vector2D(Math.Min(Size.X / 2, AbsoluteWidth), Math.Min(Size.Y / 2, AbsoluteWidth));
            geometryGroup.Add(new DrawingEllipseGeometry(dp, Size - 2 * dp));
            this.DrawGeometry(context, geometryGroup);
        }
    }
}
