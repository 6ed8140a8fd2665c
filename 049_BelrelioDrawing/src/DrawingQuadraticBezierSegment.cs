namespace Belrelio.Drawing;

/// <summary>
/// Represents a quadratic bezier path segment in a PathFigure.
/// </summary>
public class DrawingQuadraticBezierSegment : DrawingSegment {

    /// <summary>
    /// Initializes a new instance of a Quadratic Bezier segment. 
    /// </summary>
    /// <param name="controlPoint">Bezier control point.</param>
    /// <param name="endPoint">Bezier segment endpont.</param>
    public DrawingQuadraticBezierSegment(Vector2D controlPoint, Vector2D endPoint) {
        ControlPoint = controlPoint;
        EndPoint = endPoint;
    }
    
    /// <summary>
    /// Gets or sets the control point.
    /// </summary>
    /// <value>The control point.</value>
    public Vector2D ControlPoint { get; set; }

    /// <summary>
    /// Gets or sets the end point.
    /// </summary>
    /// <value>The end point.</value>
    public Vector2D EndPoint { get; set; }

    public override void Build(DrawingSegmentBuilder builder) {
        builder.BuildQuadraticBezier(this);
    }

    /// <summary>
    /// Combines control point and end point with the same 397 mixing as the other segments.
    /// </summary>
    public override int GetHashCode() {
        unchecked {
            int hashCode = ControlPoint.GetHashCode();
            hashCode = (hashCode * 397) ^ EndPoint.GetHashCode();
            return hashCode;
        }
    }
}
