namespace Belrelio.Diagrams.Visio
{
    /// <summary>
    /// A Visio geometry builder.
    /// </summary>
    public interface IVisioGeometryBuilder
    {
        /// <summary>
        /// Creates a new closed sub-path to the current path’s list of sub-paths. The sub-path's initial point is set to
        /// (x,y). The sub-path is marked as a move sub-path. The operation is recorded for applying it to a convex hull.
        /// </summary>
        /// <param name="x">An X value.</param>
        /// <param name="y">An Y value.</param>
        void MoveTo(double x, double y);

        /// <summary>
        /// Adds a line segment to the current sub-path from its current point to (x,y).
        /// </summary>
        /// <param name="x">An X value.</param>
        /// <param name="y">An Y value.</param>
        void LineTo(double x, double y);

        /// <summary>
        /// Adds a circular arc to the current sub-path from its current point to (x,y).
        /// The circular arc will lie on a circle of radius a disposed concentrically to the bulge point (x+a, y).
        /// </summary>
        /// <param name="x">An X value.</param>
        /// <param name="y">An Y value.</param>
        /// <param name="a">A bulge value.</param>
        void ArcTo(double x, double y, double a);

        /// <summary>
        /// Adds an infinite straight line passing through (a,b) and (x,y) to the current sub-path. If the last type of the
        /// current sub-path was a move, then we append a line geometric object to the hull. Second point arguments are
        /// ignored if given. The limits on this infinite line are calculated from the next operation recorded.
        /// </summary>
        /// <param name="x">An X value.</param>
        /// <param name="y">An Y value.</param>
        /// <param name="a">An A value.</param>
        /// <param name="b">An B value.</param>
        void InfiniteLine(double x, double y, double a, double b);

        /// <summary>
        /// Adds an elliptical arc to the current sub-path from its current point to (a,b). 
        /// The major axis of the ellipse is parallel to the major axis of the bounding box.
        /// The point (x,y) on this arc's circumference is determined implicitly by the shape's bounding square.
        /// </summary>
        /// <param name="x">An X value.</param>
        /// <param name="y">An Y value.</param>
        /// <param name="a">An A value.</param>
        /// <param name="b">An B value.</param>
        /// <param name="c">A C value.</param>
        /// <param name="d">A D value.</param>
        void Ellipse(double x, double y, double a, double b, double c, double d);

        /// <summary>
        /// Adds an elliptical arc to the current sub-path from its current point to (a,b).
        /// The arc consists of a superellipse, determined by the current point, the point (a,b), and the additional points
        /// (x,y) and (c,d).
        /// The four points define the major axis and the curliness of one quarter of the superellipse.
        /// The point (x,y) on this arc's circumference is determined implicitly by the shape's bounding rectangle.
        /// </summary>
        /// <param name="x">An X value.</param>
        /// <param name="y">An Y value.</param>
        /// <param name="a">An A value.</param>
        /// <param name="b">An B value.</param>
        /// <param name="c">A C value.</param>
        /// <param name="d">A D value.</param>
        void EllipticalArcTo(double x, double y, double a, double b, double c, double d);

        /// <summary>
        /// When legacy shapes are read in they are first translated into LiveShapes, and the convex hull is generated
        /// from the segments. One segment is used to calculate the convex hull, then eliminate it. The next segment is
        /// then computed, then eliminated , and so on until there are fewer than four segments left. Then, they are left
        /// there for the convex hull.
        /// </summary>
        /// <param name="x">An X value.</param>
        /// <param name="y">An Y value.</param>
        /// <param name="a">An A value.</param>
        /// <param name="b">An B value.</param>
        /// <param name="c">A C value.</param>
        /// <param name="d">A D value.</param>
        void SplineStart(double x, double y, double a, double b, double c, double d);

        /// <summary>
        /// Appends a spline knot (x, y) to the current spline's list of shaping knot points (the list is set to empty
        /// when SplineStart has been executed).
        /// The "a" value is ignored.
        /// </summary>
        /// <param name="x">An X value.</param>
        /// <param name="y">An Y value.</param>
        /// <param name="a">An A value.</param>
        void SplineKnot(double x, double y, double a);

        /// <summary>
        /// Adds a polyline to the path. The polyline starts at the current point in the shape and extends to (x, y).
        /// A polyline is a connected sequence of lines. The "a" value encodes descriptive information about control
        /// points at the end of the polyline. 
        /// </summary>
        /// <param name="x">An X value.</param>
        /// <param name="y">An Y value.</param>
        /// <param name="a">An A value.</param>
        void PolylineTo(double x, double y, string a);

        /// <summary>
        /// Adds a non-uniform, rational, B-Spline nurbs to the path. The nurbs starts at the current point in the shape
        /// and extends to (x, y). The "a" value encodes descriptive information such as the type of the nurb's knot vector.
        /// The "b" value decribes the length of the knot vector to follow. The "c" value gives the degree of the nurb.
        /// The "d" value is a bit map that includes information about whether the nurb is nonuniform and whether it is rational.
        /// </summary>
        /// <param name="x">An X value.</param>
        /// <param name="y">An Y value.</param>
        /// <param name="a">An A value.</param>
        /// <param name="b">An B value.</param>
        /// <param name="c">A C value.</param>
        /// <param name="d">A D value.</param>
        /// <param name="e">An E value.</param>
        void NurbsTo(double x, double y, double a, double b, double c, double d, string e);

        /// <summary>
        /// Relative forms of the segments above, whose coordinates are fractions of the shape's
        /// width and height rather than absolute values.
        /// </summary>
        void RelMoveTo(double x, double y);
        void RelLineTo(double x, double y);
        /// <summary>
        /// Adds a quadratic Bezier to (x, y) with control point (a, b), all relative to the shape
        /// size.
        /// </summary>
        void RelQuadBezTo(double x, double y, double a, double b);
        /// <summary>
        /// Adds a cubic Bezier to (x, y) with control points (a, b) and (c, d), all relative to the
        /// shape size.
        /// </summary>
        void RelCubBezTo(double x, double y, double a, double b, double c, double d);
        /// <summary>
        /// Relative form of EllipticalArcTo: the points are fractions of the shape size, while the
        /// remaining values keep their absolute meaning.
        /// </summary>
        void RelEllipticalArcTo(double x, double y, double a, double b, double c, double d);
    }
}
