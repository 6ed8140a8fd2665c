/*
 * A straight segment between two points that is sent to BuildLineGeometry; it has no inside, so
 * fill tests fail and stroke tests are the general hit test.
 */
namespace Belrelio.Drawing
{
	public class DrawingLineGeometry : DrawingGeometry
	{
		public DrawingLineGeometry()
		{
		}

		public DrawingLineGeometry(Vector2D startPoint, Vector2D endPoint)
		{
			this.StartPoint = startPoint;
			this.EndPoint = endPoint;
		}

		public Vector2D StartPoint
		{
			get;
			set;
		}

		public Vector2D EndPoint
		{
			get;
			set;
		}

		public override void Build(DrawingGeometryBuilder builder)
		{
			builder.BuildLineGeometry(this);
		}

		public override Rectangle2D BoundingBox
		{
			get
			{
				// The size is the end point minus the start point and can be negative, e.g. start
				// (5,5), end (1,2) gives (-4,-3); GetPositiveRectangle is applied to that.
				return new Rectangle2D(this.StartPoint, this.EndPoint - this.StartPoint).GetPositiveRectangle();
			}
		}

		public override bool HitTest(Vector2D point, double tolerance)
		{
			return GeometryUtilities.IsPointOnLine(this.StartPoint, this.EndPoint, point, tolerance);
		}

		public override bool HitTestStroke(Vector2D point, double tolerance)
		{
			return this.HitTest(point, tolerance);
		}

		public override bool HitTestFill(Vector2D point)
		{
			// A line encloses no area.
			return false;
		}
	}
}
