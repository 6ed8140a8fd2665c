namespace Belrelio.Drawing;

/// <summary>
/// Base class for all PathGeometryBuilders.
/// </summary>
public abstract class DrawingSegmentBuilder {
    /// <summary>
    /// Process a PathArcSegment object.
    /// </summary>
    /// <param name="arcSegment">The path arc segment to build with.</param>
    public abstract void BuildArc(DrawingArcSegment arcSegment);

    /// <summary>
    /// Process a PathLineSegment object.
    /// </summary>
    /// <param name="lineSegment">The path line segment to build with.</param>
    public abstract void BuildLine(DrawingLineSegment lineSegment);

    /// <summary>
    /// Process a QuadraticBezierSegment object.
    /// </summary>
    /// <param name="quadraticBezierSegment">The path quadratic bezier segment to build with.</param>
    public abstract void BuildQuadraticBezier(DrawingQuadraticBezierSegment quadraticBezierSegment);

    /// <summary>
    /// Process a BezierSegment object.
    /// </summary>
    /// <param name="cubicBezierSegment">The path bezier segment to process.</param>
    public abstract void BuildCubicBezier(DrawingCubicBezierSegment cubicBezierSegment);
}
