/*
 * Records a drawing path as a list of operation objects: move, line, quadratic curve and cubic
 * curve, each holding its points. Path appends operations in call order and also keeps the source
 * geometry and a closed flag. Consumers walk Operations with an IPathBuilderVisitor. Each
 * operation's explicit Visit calls the visitor overload for its own type, so no type checks are
 * needed. Nothing is converted here, and curves are stored exactly as given.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing.Pdf
{
    // Начать подпуть, установить текущую точку для x, y
    public class PathMove : IPathOperation
    {
        public PathMove(Vector2D point)
        {
            Point = point;
        }

        public Vector2D Point { get; }

        /// <summary>
        /// This is an explicit interface implementation, so it can only be called through an
        /// IPathOperation reference.
        /// </summary>
        void IPathOperation.Visit(IPathBuilderVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    public class PathLine : IPathOperation
    {
        public PathLine(Vector2D point)
        {
            Point = point;
        }

        public Vector2D Point { get; }

        void IPathOperation.Visit(IPathBuilderVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    /// <summary>
    /// A quadratic curve stores one control point and the end point. Its start is the end point of
    /// the preceding operation.
    /// </summary>
    public class PathQuadCurveToPoint : IPathOperation
    {
        public PathQuadCurveToPoint(Vector2D controlPoint, Vector2D endPoint)
        {
            ControlPoint = controlPoint;
            EndPoint = endPoint;
        }

        /// <summary>
        /// Координаты контрольной точки
        /// </summary>
        public Vector2D ControlPoint { get; }

        /// <summary>
        /// Координаты конечной точки пути
        /// </summary>
        public Vector2D EndPoint { get; }

        void IPathOperation.Visit(IPathBuilderVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    public class PathCurveToPoint : IPathOperation
    {
        public PathCurveToPoint(Vector2D controlPoint1, Vector2D controlPoint2, Vector2D endPoint)
        {
            ControlPoint1 = controlPoint1;
            ControlPoint2 = controlPoint2;
            EndPoint = endPoint;
        }

        /// <summary>
        /// Координаты первой контрольной точки
        /// </summary>
        public Vector2D ControlPoint1 { get; }

        /// <summary>
        /// Координаты второй контрольной точки
        /// </summary>
        public Vector2D ControlPoint2 { get; }

        /// <summary>
        /// Координаты конечной точки пути
        /// </summary>
        public Vector2D EndPoint { get; }

        void IPathOperation.Visit(IPathBuilderVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    public class Path
    {
        public Path(DrawingGeometry geometry)
        {
            Geometry = geometry;
        }

        public DrawingGeometry Geometry { get; }

        /// <summary>
        /// Operations stay in insertion order. Lines and curves start from the previous operation's
        /// end, so a PathMove must come first, as BuildPathGeometry does.
        /// </summary>
        public List<IPathOperation> Operations { get; } = new List<IPathOperation>();

        public void MoveToPoint(Vector2D point)
        {
            Operations.Add(new PathMove(point));
        }

        public void AddLineToPoint(Vector2D point)
        {
            Operations.Add(new PathLine(point));
        }

        public void AddQuadCurveToPoint(Vector2D controlPoint, Vector2D endPoint)
        {
            Operations.Add(new PathQuadCurveToPoint(controlPoint, endPoint));
        }

        public void AddCurveToPoint(Vector2D controlPoint1, Vector2D controlPoint2, Vector2D endPoint)
        {
            Operations.Add(new PathCurveToPoint(controlPoint1, controlPoint2, endPoint));
        }

        /// <summary>
        /// Closing is a flag rather than an operation, so consumers decide how to close the
        /// outline.
        /// </summary>
        public bool IsClosed { get; set; }
    }
}
