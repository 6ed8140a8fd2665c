/*
 * Defines a persisted path point with a position, two control offsets and a mode, plus the owned
 * collection type a figure uses for its points. Position and offset changes request full
 * invalidation, a mode change requests none, and Clone copies all four values.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.PathShapePoint")]
    public class PathShapePoint : CoreObject, IPathShapePoint
    {
        private PathPointMode mode;

        [StoredProperty]
        public PathPointMode Mode
        {
            get { return mode; }
            // Uses InvalidateMode.None, so changing only the mode asks for no invalidation.
            set { SetProperty(ref this.mode, value, InvalidateMode.None); }
        }

        [StoredProperty]
        public Vector2D Position
        {
            get { return position; }
            set { SetProperty(ref this.position, value, InvalidateMode.All); }
        }

        [StoredProperty]
        public Vector2D PreviousControlOffset
        {
            get { return previousControlOffset; }
            set { SetProperty(ref this.previousControlOffset, value, InvalidateMode.All); }
        }

        [StoredProperty]
        public Vector2D NextControlOffset
        {
            get { return nextControlOffset; }
            set { SetProperty(ref this.nextControlOffset, value, InvalidateMode.All); }
        }

        /// <summary>
        /// Null when the owner is missing or is not a PathShapeFigure.
        /// </summary>
        public PathShapeFigure Figure => Owner as PathShapeFigure;

        /// <summary>
        /// All three vectors start as Vector2D.Empty.
        /// </summary>
        private Vector2D position = Vector2D.Empty;
        private Vector2D previousControlOffset = Vector2D.Empty;
        private Vector2D nextControlOffset = Vector2D.Empty;

        IPathShapeFigure IPathShapePoint.Figure => Owner as IPathShapeFigure;

        /// <summary>
        /// Copies the four stored values into a fresh point that is not yet in any collection.
        /// </summary>
        public PathShapePoint Clone()
        {
            return new PathShapePoint
            {
                Mode = Mode,
                Position = Position,
                PreviousControlOffset = PreviousControlOffset,
                NextControlOffset = NextControlOffset
            };
        }

        IPathShapePoint IPathShapePoint.Clone()
        {
            return Clone();
        }
    }

    public class PathShapePointCollection : OwnedCoreCollectionWithInterface<PathShapePoint, IPathShapePoint>
    {
        public PathShapePointCollection(CoreObject owner) : base(owner) { }
    }
}
