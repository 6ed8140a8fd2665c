/*
 * A rectangle-based shape drawn as a trapezium. Its top edge is inset from both sides by a
 * fraction of the width, while its bottom edge spans the full width.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System.ComponentModel;

namespace Belrelio.Animations
{
    [StoredClass("Animations.Trapezium")]
    public class Trapezium : RectangleSmartShape
    {
        [StoredProperty]
        [DefaultValue(0.2)]
        public double Displacement
        {
            get
            {
                return displacement;
            }
            set
            {
                SetGeometryProperty(ref displacement, value, "Displacement");
            }
        }

        public double EffectiveDisplacement
        {
            get
            {
                // Clamping to the range 0 to 0.5 keeps the two top corners from crossing; at 0.5
                // they meet in a single point. The stored Displacement itself is not clamped.
                return MathUtilities.Clamp(Displacement, 0.0, 0.5);
            }
            set
            {
                Displacement = MathUtilities.Clamp(value, 0.0, 0.5);
            }
        }

        protected override DrawingGeometry CreateGeometryCore(ElementUpdateArgs args)
        {
            // For example, a width of 100 and a displacement of 0.2 put the top corners at X + 20
            // and X + 80.
            return DrawingPathUtilities.ConvertPolygonToPath(new []
                                                             { new Vector2D(X + EffectiveDisplacement * Width, Y),
                                                               new Vector2D(X + (1 - EffectiveDisplacement) * Width, Y),
                                                               new Vector2D(X + Width, Y + Height),
                                                               new Vector2D(X, Y + Height)});
        }

        private double displacement = 0.2;
    }
}
