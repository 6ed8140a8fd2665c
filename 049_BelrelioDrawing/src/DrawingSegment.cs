namespace Belrelio.Drawing;

/// <summary>
/// Represents a segment of a PathFigure.
/// </summary>
public abstract class DrawingSegment {
    /// <summary>
    /// The internal constructor stops other assemblies from adding segment types, so
    /// DrawingSegmentBuilder covers every kind.
    /// </summary>
    internal DrawingSegment() {
    }

    /// <summary>
    /// Apply the PathSegment to a PathGeometryBuilder.
    /// </summary>
    /// <param name="builder">The PathGeometryBuilder to apply this path segment with.</param>
    public abstract void Build(DrawingSegmentBuilder builder);
}


/// <summary>
/// Represents an arc path segment in a PathFigure.
/// </summary>
public class DrawingArcSegment : DrawingSegment {
    /// <summary>
    /// Initializes a new instance of an ArcSegment.
    /// </summary>
    public DrawingArcSegment() {
    }

    /// <summary>
    /// Initializes a new instance of an ArcSegment.
    /// </summary>
    /// <param name="size">X and Y radius of the arc.</param>
    /// <param name="rotationAngle">Rotation around the center point in degrees.</param>
    /// <param name="isLargeArc">Whether arc is greater than 180 degrees.</param>
    /// <param name="sweepDirection">Direction of arc.</param>
    /// <param name="endPoint">Arc endpoint.</param>
    public DrawingArcSegment(Vector2D size, double rotationAngle, bool isLargeArc, DrawingSweepDirection sweepDirection, Vector2D endPoint) {
        Size = size;
        RotationAngle = rotationAngle;
        IsLargeArc = isLargeArc;
        SweepDirection = sweepDirection;
        EndPoint = endPoint;
    }

    /// <summary>
    /// Initializes a new instance of an ArcSegment.
    /// </summary>
    /// <param name="size">X and Y radius of the arc.</param>
    /// <param name="rotationAngle">Rotation around the center point in degrees.</param>
    /// <param name="isLargeArc">Whether arc is greater than 180 degrees.</param>
    /// <param name="sweepDirection">Direction of arc.</param>
    /// <param name="endPoint">Arc endpoint.</param>
    public DrawingArcSegment(Vector2D size, double rotationAngle, int isLargeArc, int sweepDirection, Vector2D endPoint) :
        this(size, rotationAngle, isLargeArc != 0, (DrawingSweepDirection)(sweepDirection == 0 ? 0 : 1), endPoint) {
    }

    /// <summary>
    /// Gets or sets X and Y radius of the arc.
    /// </summary>
    public Vector2D Size { get; set; }

    /// <summary>
    /// Gets or sets the rotation around the center point in degrees.
    /// </summary>
    public double RotationAngle { get; set; }

    /// <summary>
    /// Gets or sets the value indicating if arc is greater than 180 degrees.
    /// </summary>
    public bool IsLargeArc { get; set; }

    /// <summary>
    /// Gets or sets the direction in which arc is drawn.
    /// </summary>
    public DrawingSweepDirection SweepDirection { get; set; }

    /// <summary>
    /// Gets or sets the arc endpoint.
    /// </summary>
    /// <value>The end point.</value>
    public Vector2D EndPoint { get; set; }
    
    public override void Build(DrawingSegmentBuilder builder) {
        builder.BuildArc(this);
    }

    /// <summary>
    /// Multiply and XOR with 397 mixes each field in order; unchecked lets the product wrap instead
    /// of throwing.
    /// </summary>
    public override int GetHashCode() {
        unchecked {
            int hashCode = Size.GetHashCode();
            hashCode = (hashCode * 397) ^ RotationAngle.GetHashCode();
            hashCode = (hashCode * 397) ^ IsLargeArc.GetHashCode();
            hashCode = (hashCode * 397) ^ SweepDirection.GetHashCode();
            hashCode = (hashCode * 397) ^ EndPoint.GetHashCode();
            return hashCode;
        }
    }
}
