namespace Belrelio.Drawing;

/// <summary>
/// Represents a cubic bezier path segment; its start point is the end of the previous segment.
/// </summary>
public class DrawingCubicBezierSegment : DrawingSegment {
    
    /// <summary>
    /// Initializes a new instance of a BezierSegment.
    /// </summary>
    /// <param name="controlPoint1">First bezier control point.</param>
    /// <param name="controlPoint2">Second bezier control point.</param>
    /// <param name="endPoint">Bezier segment endpoint.</param>
    public DrawingCubicBezierSegment(Vector2D controlPoint1, Vector2D controlPoint2, Vector2D endPoint) {
        ControlPoint1 = controlPoint1;
        ControlPoint2 = controlPoint2;
        EndPoint = endPoint;
    }
    
    /// <summary>
    /// Gets or sets first bezier control point.
    /// </summary>
    public Vector2D ControlPoint1 { get; set; }

    /// <summary>
    /// Gets or sets second bezier control point.
    /// </summary>
    public Vector2D ControlPoint2 { get; set; }

    /// <summary>
    /// Gets or sets bezier segment endpoint.
    /// </summary>
    public Vector2D EndPoint { get; set; }

    public override void Build(DrawingSegmentBuilder builder) {
        builder.BuildCubicBezier(this);
    }
    
    /// <summary>
    /// Combines both control points and the end point in order, with the same mixing as the arc
    /// segment.
    /// </summary>
    public override int GetHashCode() {
        unchecked {
            int hashCode = ControlPoint1.GetHashCode();
            hashCode = (hashCode * 397) ^ ControlPoint2.GetHashCode();
            hashCode = (hashCode * 397) ^ EndPoint.GetHashCode();
            return hashCode;
        }
    }
}
