/*
 * Double-dispatch target for path segments: a segment calls the Build method for its own kind, one
 * for each of the four segment types.
 */
namespace Belrelio.Drawing
{
	public abstract class DrawingSegmentBuilder
	{
		public abstract void BuildArc(DrawingArcSegment arcSegment);
		public abstract void BuildLine(DrawingLineSegment lineSegment);
		public abstract void BuildQuadraticBezier(DrawingQuadraticBezierSegment quadraticBezierSegment);
		public abstract void BuildCubicBezier(DrawingCubicBezierSegment cubicBezierSegment);
	}
}
