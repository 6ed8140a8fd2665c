/*
 * Defines a persisted path shape made of figures, each a list of points, and turns them into
 * drawing geometry for the caching base class. Geometry is rebuilt from the figures on demand.
 * Graph edits and IsClosed changes drop the cached geometry so that the next update builds it
 * again. Open paths are drawn without fill, and the shape can also produce its transformed
 * geometry directly, outside an update pass.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.PathShape")]
    public partial class PathShape : PathShapeBase, IPathShape, IDrawingElement
    {
        private PathShapeFigureCollection figures;
        private bool isClosed;

        public PathShape()
        {
            // Passing this shape as owner ties the figure collection to it.
            figures = new PathShapeFigureCollection(this);
        }

        [StoredProperty]
        public PathShapeFigureCollection Figures { get { return figures; } }

        IList<IPathShapeFigure> IPathShape.Figures { get { return figures; } }

        [StoredProperty]
        public bool IsClosed
        {
            get { return isClosed; }
            // Goes through SetGeometryProperty so that a real change also discards the cached
            // geometry, since closing or opening the path changes the outline itself.
            set { SetGeometryProperty(ref isClosed, value); }
        }

        public IPathShapeFigure CreateFigure()
        {
            return new PathShapeFigure();
        }

        public IPathShapePoint CreatePoint()
        {
            return new PathShapePoint();
        }

        protected override DrawingGeometry CreateGeometryCore(ElementUpdateArgs args)
        {
            // A single figure with two or more points becomes one geometry. A single figure with
            // zero or one point falls through and yields null, as does an empty figure list.
            if (Figures.Count == 1 && Figures[0].Points.Count > 1)
            {
                return PathShapeUtilities.CreateGeometry(Figures[0].Points, IsClosed);
            }

            // Several figures are combined under the even-odd rule, so a figure lying inside
            // another cuts a hole. Figures with fewer than two points are skipped: figures of 4, 1
            // and 3 points give a group of two. If every figure is skipped, the empty group is
            // still returned rather than null.
            if (Figures.Count > 1)
            {
                var group = new DrawingGeometryGroup(DrawingFillRule.EvenOdd);
                foreach (var figure in Figures)
                {
                    if (figure.Points.Count > 1)
                    {
                        group.Add(PathShapeUtilities.CreateGeometry(figure.Points, IsClosed));
                    }
                }

                return group;
            }

            return null;
        }

        /// <summary>
        /// The geometry in external coordinates, with the shape's Transform applied; the figures
        /// need no update arguments to build it.
        /// </summary>
        public DrawingGeometry CreateGeometry()
        {
            // Passing null works because the core builder reads only the figures, never the update
            // arguments.
            var geometry = CreateGeometryCore(null);
            if (geometry != null && !Transform.IsIdentity())
            {
                geometry = TransformGeometryBuider.Transform(Transform, geometry);
            }

            return geometry;
        }

        public void ResetTransform()
        {
            Transform = AffineTransform.CreateIdentity();
        }

        protected internal override bool IgnoreFill => !IsClosed;

        public override Rectangle2D GetOriginalBoundingBox()
        {
            // Only the first figure decides. Two or more points use the bounds cached by the last
            // update, one point gives a zero-size rectangle at that point, and no figures or an
            // empty first figure give an empty rectangle.
            if (Figures.Count > 0)
            {
                var points = Figures[0].Points;
                if (points.Count > 1)
                {
                    return base.GetOriginalBoundingBox();
                }

                if (points.Count == 1)
                {
                    return new Rectangle2D(points[0].Position, Vector2D.Empty);
                }
            }

            return Rectangle2D.Empty;
        }

        protected override void OnGraphChanged(GraphChangedEventArgs args)
        {
            // Any addition or removal in the graph, or any change targeting a point, drops the
            // geometry and invalidates. Other changes only pass through to the base.
            if (args.ChangeType == GraphChange.Added || args.ChangeType == GraphChange.Removed || args.Target is PathShapePoint)
            {
                InvalidateGeometry();
                Invalidate(InvalidateMode.All);
            }

            base.OnGraphChanged(args);
        }

        public override R Accept<R, A>(IElementVisitor<R, A> visitor, A arg)
        {
            return visitor.Visit(this, arg);
        }
    }
}
