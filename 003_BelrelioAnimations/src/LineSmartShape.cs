/*
 * Stores a line's two ends as four coordinates, each set through SetGeometryProperty, and exposes
 * them as StartPoint and EndPoint vectors for ISimpleLine. Moving the shape shifts both ends by
 * the same offset.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    public abstract class LineSmartShape: SmartShapeBase, ISimpleLine
    {
        /// <summary>
        /// All four default to 0, so a new line starts and ends at the origin.
        /// </summary>
        private double startX;
        private double endX;
        private double startY;
        private double endY;

        [StoredProperty]
        public double StartX
        {
            get
            {
                return startX;
            }
            set
            {
                SetGeometryProperty(ref startX, value, "StartX");
            }
        }

        [StoredProperty]
        public double EndX
        {
            get
            {
                return endX;
            }
            set
            {
                SetGeometryProperty(ref endX, value, "EndX");
            }
        }

        [StoredProperty]
        public double StartY
        {
            get
            {
                return startY;
            }
            set
            {
                SetGeometryProperty(ref startY, value, "StartY");
            }
        }

        [StoredProperty]
        public double EndY
        {
            get
            {
                return endY;
            }
            set
            {
                SetGeometryProperty(ref endY, value, "EndY");
            }
        }

        public Vector2D StartPoint
        {
            get
            {
                return new Vector2D(StartX, StartY);
            }
            set
            {
                // X and Y are written one after the other, giving two separate geometry property
                // updates.
                StartX = value.X;
                StartY = value.Y;
            }
        }

        public Vector2D EndPoint
        {
            get
            {
                return new Vector2D(EndX, EndY);
            }
            set
            {
                EndX = value.X;
                EndY = value.Y;
            }
        }

        public override void MoveCore(Vector2D delta, Vector2D localDelta)
        {
            // Only localDelta is applied; delta is not read. Both ends move by it, so length and
            // direction are kept.
            StartPoint=StartPoint+localDelta;
            EndPoint = EndPoint + localDelta;
        }
    }
}
