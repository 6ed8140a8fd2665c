/*
 * Draws an octagon by cutting each corner of the box: two points per edge, inset from the corners
 * by DisplacementX of the width and DisplacementY of the height. The displacements are clamped to
 * [0, 0.5] wherever read, so the cuts never overlap.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System.ComponentModel;

namespace Belrelio.Animations
{
    [StoredClass("Animations.Octagon")]
    public class Octagon : RectangleSmartShape
    {
        private double displacementX = 0.2;
        private double displacementY = 0.2;

        [StoredProperty]
        [DefaultValue(0.2)]
        public double DisplacementX
        {
            get
            {
                return displacementX;
            }
            set
            {
                SetGeometryProperty(ref displacementX, value, "DisplacementX");
            }
        }

        public double EffectiveDisplacementX
        {
            get
            {
                // At 0.5 the two points on the top and bottom edges meet.
                return MathUtilities.Clamp(DisplacementX, 0, 0.5);
            }
            set
            {
                // Unlike DisplacementX's setter, this clamps before storing.
                DisplacementX = MathUtilities.Clamp(value, 0, 0.5);
            }
        }

        [StoredProperty]
        [DefaultValue(0.2)]
        public double DisplacementY
        {
            get
            {
                return displacementY;
            }
            set
            {
                SetGeometryProperty(ref displacementY, value, "DisplacementY");
            }
        }

        public double EffectiveDisplacementY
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

        public Vector2D[] GetPoints()
        {
            // Top edge left to right, right edge downward, bottom right to left, left edge upward.
            // For Size (100, 50) and 0.2 they are (20,0), (80,0), (100,10), (100,40), (80,50),
            // (20,50), (0,40), (0,10), before Location.
            Vector2D p0, p1, p2, p3, p4, p5, p6, p7;
            p0 = new Vector2D(EffectiveDisplacementX*Size.X, 0)+Location;
            p1 = new Vector2D((1-EffectiveDisplacementX) * Size.X, 0) + Location;
            p2 = new Vector2D(Size.X, EffectiveDisplacementY * Size.Y) + Location;
            p3 = new Vector2D(Size.X, (1 - EffectiveDisplacementY) * Size.Y) + Location;
            p4 = new Vector2D((1 - EffectiveDisplacementX) * Size.X, Size.Y) + Location;
            p5 = new Vector2D(EffectiveDisplacementX * Size.X, Size.Y) + Location;
            p6 = new Vector2D(0, (1 - EffectiveDisplacementY) * Size.Y) + Location;
            p7 = new Vector2D(0, EffectiveDisplacementY * Size.Y) + Location;
            return new Vector2D[] { p0, p1, p2, p3, p4, p5, p6, p7 };
         }


        protected override Belrelio.Drawing.DrawingGeometry CreateGeometryCore(Belrelio.Drawing.ElementUpdateArgs args)
        {
            return DrawingPathUtilities.ConvertPolygonToPath(GetPoints());
        }
    }
}
