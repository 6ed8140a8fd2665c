/*
 * A straight segment to a single end point; its start is wherever the previous segment of the path
 * ended, and Build hands it to the builder's BuildLine.
 */
namespace Belrelio.Drawing
{
	public class DrawingLineSegment: DrawingSegment
	{
		public DrawingLineSegment(Vector2D endPoint)
		{
				EndPoint = endPoint;
		}
				
		public Vector2D EndPoint { get; set; }
		
        public override void Build(DrawingSegmentBuilder builder)
        {
            builder.BuildLine(this);
        }
	}
}
