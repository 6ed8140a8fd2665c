/*
 * Keeps a shape's bounding box as four stored numbers, each set through SetGeometryProperty, and
 * exposes them as the Location and Size vectors that derived shapes read when building geometry
 * from the box's top-left corner. Moving shifts only X and Y, so the size is unchanged.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    public abstract class RectangleSmartShape : SmartShapeBase, ISimpleRectangle
    {
        /// <summary>
        /// All four default to 0, so a new shape has an empty box at the origin.
        /// </summary>
        private double x = 0;
        private double y = 0;
        private double width = 0;
        private double height = 0;
       
        [StoredProperty]
        public double X
        {
            get
            {
                return x;
            }
            set
            {
                SetGeometryProperty(ref x, value, "X");
            }
        }
        
        [StoredProperty]
        public double Y
        {
            get
            {
                return y;
            }
            set
            {
                SetGeometryProperty(ref y, value, "Y");
            }
        }

        [StoredProperty]
        public double Width
        {
            get
            {
                return width;
            }
            set
            {
                SetGeometryProperty(ref width, value, "Width");
            }
        }

        [StoredProperty]
        public double Height
        {
            get
            {
                return height;
            }
            set
            {
                SetGeometryProperty(ref height, value, "Height");
            }
        }

        public Vector2D Location
        {
            get
            {
                return new Vector2D(x, y);
            }
            set
            {
                X = value.X;
                Y = value.Y;
            }
        }

        public Vector2D Size
        {
            get
            {
                return new Vector2D(Width, Height);
            }
            set
            {
                // Width and Height are updated separately, each raising its own geometry property
                // update.
                Width = value.X;
                Height = value.Y;
            }
        }

        public override void MoveCore(Vector2D delta, Vector2D localDelta)
        {
            // Only localDelta is applied; delta is not read.
            X += localDelta.X;
            Y += localDelta.Y;
        }
    }
}
