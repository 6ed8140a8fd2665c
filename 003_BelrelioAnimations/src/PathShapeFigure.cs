/*
 * Defines a persisted figure that owns an ordered list of points, plus the owned collection type a
 * shape uses to hold its figures.
 */
using Belrelio.Drawing;
using System.Collections.Generic;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.PathShapeFigure")]
    public class PathShapeFigure : CoreObject, IPathShapeFigure
    {
        private PathShapePointCollection points;

        public PathShapeFigure()
        {
            // The point collection is created with this figure as its owner.
            points = new PathShapePointCollection(this);
        }

        [StoredProperty]
        public PathShapePointCollection Points { get { return points; } }

        /// <summary>
        /// Null when the owner is missing or is not a PathShape.
        /// </summary>
        public PathShape Shape => Owner as PathShape;

        IList<IPathShapePoint> IPathShapeFigure.Points { get { return points; } }
        IPathShape IPathShapeFigure.Shape => Owner as IPathShape;
    }

    public class PathShapeFigureCollection : OwnedCoreCollectionWithInterface<PathShapeFigure, IPathShapeFigure>
    {
        public PathShapeFigureCollection(CoreObject owner) : base(owner) { }
    }
}
