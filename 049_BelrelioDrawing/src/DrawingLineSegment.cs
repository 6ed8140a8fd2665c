namespace Belrelio.Drawing;

/// <summary>
/// Represents a linear path segment in a PathFigure.
/// </summary>
public class DrawingLineSegment : DrawingSegment {

    /// <summary>
    /// Initializes a new instance of a LineSegment.
    /// </summary>
    /// <param name="endPoint">Line endpoint.</param>
    public DrawingLineSegment(Vector2D endPoint) {
        this.EndPoint = endPoint;
    }

    /// <summary>
    /// Gets or sets the LineSegment endpoint.
    /// </summary>
    public Vector2D EndPoint { get; set; }
    
    /// <summary>
    /// Dispatches to the builder's line handler; the start point comes from the end of the previous
    /// segment.
    /// </summary>
    public override void Build(DrawingSegmentBuilder builder) {
        builder.BuildLine(this);
    }
}
