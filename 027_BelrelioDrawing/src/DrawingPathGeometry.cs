namespace Belrelio.Drawing
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Media;

    /// <summary>
    /// The drawing path geometry.
    /// </summary>
    public class DrawingPathGeometry : DrawingGeometry
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DrawingPathGeometry"/> class.
        /// </summary>
        public DrawingPathGeometry()
        {
            // The parameterless constructor defaults to a closed, filled figure; the
            // three-argument constructor does not chain here and sets these itself.
            this.IsClosed = true;
            this.IsFilled = true;
            // Segments starts empty so the Add helpers can append without a null check.
            this.Segments = new List<DrawingSegment>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DrawingPathGeometry"/> class.
        /// </summary>
        /// <param name="startPoint">The start point.</param>
        public DrawingPathGeometry(Vector2D startPoint)
            : this()
        {
            this.StartPoint = startPoint;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DrawingPathGeometry"/> class.
        /// </summary>
        /// <param name="startPoint">The start point.</param>
        /// <param name="isClosed">If set to <c>true</c> the figure is closed.</param>
        /// <param name="isFilled">If set to <c>true</c> the figure is filled.</param>
        public DrawingPathGeometry(Vector2D startPoint, bool isClosed, bool isFilled)
        {
            this.StartPoint = startPoint;
            this.IsClosed = isClosed;
            this.IsFilled = isFilled;
            this.Segments = new List<DrawingSegment>();
        }

        /// <summary>
        /// Gets or sets the start point.
        /// </summary>
        public Vector2D StartPoint { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this figure is closed.
        /// </summary>
        public bool IsClosed { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this figure is filled.
        /// </summary>
        public bool IsFilled { get; set; }

        /// <summary>
        /// Gets or sets  the segement collection.
        /// </summary>
        public List<DrawingSegment> Segments { get; set; }

        /// <summary>
        /// Adds the segment.
        /// </summary>
        /// <param name="drawingSegment">The drawing segment.</param>
        public void Add(DrawingSegment drawingSegment)
        {
            this.Segments.Add(drawingSegment);
        }

        /// <summary>
        /// Adds the segment.
        /// </summary>
        /// <param name="drawingSegments">The drawing segments.</param>
        public void Add(IEnumerable<DrawingSegment> drawingSegments)
        {
            foreach (var drawingSegment in drawingSegments)
            {
                this.Segments.Add(drawingSegment);
            }
        }

        /// <summary>
        /// Adds the line segment.
        /// </summary>
        /// <param name="endPoint">The end point.</param>
        public void AddLine(Vector2D endPoint)
        {
            this.Segments.Add(new DrawingLineSegment(endPoint));
        }

        /// <summary>
        /// Adds the  poly line segment.
        /// </summary>
        /// <param name="points">The points.</param>
        public void AddPolyLine(params Vector2D[] points)
        {
            foreach (var point in points)
            {
                // Each point becomes its own line segment, so an empty call adds nothing.
                this.AddLine(point);
            }
        }

        /// <summary>
        /// Adds the arc segment.
        /// </summary>
        /// <param name="size">Size of the ellipse.</param>
        /// <param name="rotationAngle">The rotation angle in degrees.</param>
        /// <param name="isLargeArc">If set to <c>true</c> is large arc.</param>
        /// <param name="sweepDirection">The sweep direction.</param>
        /// <param name="endPoint">The end point.</param>
        public void AddArc(Vector2D size, double rotationAngle, bool isLargeArc, DrawingSweepDirection sweepDirection, Vector2D endPoint)
        {
            this.Segments.Add(new DrawingArcSegment(size, rotationAngle, isLargeArc, sweepDirection, endPoint));
        }

        /// <summary>
        /// Adds the arc segment.
        /// </summary>
        /// <param name="size">The size.</param>
        /// <param name="rotationAngle">The rotation angle in degrees.</param>
        /// <param name="isLargeArc">If set to <c>true</c> is large arc.</param>
        /// <param name="sweepDirection">The sweep direction.</param>
        /// <param name="endPoint">The end point.</param>
        public void AddArc(Vector2D size, double rotationAngle, int isLargeArc, int sweepDirection, Vector2D endPoint)
        {
            this.Segments.Add(new DrawingArcSegment(size, rotationAngle, isLargeArc, sweepDirection, endPoint));
        }

        /// <summary>
        /// Adds the quadratic bezier segment.
        /// </summary>
        /// <param name="controlPoint">The control point.</param>
        /// <param name="endPoint">The end point.</param>
        public void AddQuadraticBezier(Vector2D controlPoint, Vector2D endPoint)
        {
            this.Segments.Add(new DrawingQuadraticBezierSegment(controlPoint, endPoint));
        }

        /// <summary>
        /// Adds the cubic bezier segment.
        /// </summary>
        /// <param name="controlPoint1">The control point1.</param>
        /// <param name="controlPoint2">The control point2.</param>
        /// <param name="endPoint">The end point.</param>
        public void AddCubicBezier(Vector2D controlPoint1, Vector2D controlPoint2, Vector2D endPoint)
        {
            this.Segments.Add(new DrawingCubicBezierSegment(controlPoint1, controlPoint2, endPoint));
        }

        /// <summary>
        /// Creates path geometry.
        /// </summary>
        /// <param name="points">Points.</param>
        /// <returns>New instance of path geometry.</returns>
        public static DrawingPathGeometry CreatePolygonPath(IEnumerable<Vector2D> points)
        {
            // The points are materialised once so the first point can be taken as the start point.
            var pointArray = points.ToArray();

            // Throws IndexOutOfRangeException when there are no points; a single point gives a
            // figure with no segments.
            var path = new DrawingPathGeometry(pointArray[0]);

            for (var i = 1; i < pointArray.Length; i++)
            {
                // The closing edge back to the first point is not added as a segment; it comes
                // from the default IsClosed being true.
                path.AddLine(pointArray[i]);
            }

            return path;
        }

        /// <summary>
        ///  Создает примитив, содержащий формулу отображения фигуры.
        /// </summary>
        /// <param name="builder">Строитель примитива.</param>
        public override void Build(DrawingGeometryBuilder builder)
        {
            // Double dispatch: the builder receives the concrete path type.
            builder.BuildPathGeometry(this);
        }
    }
}
