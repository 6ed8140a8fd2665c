/*
 * An axis-aligned rectangle given by corner and size, with an optional corner radius that its
 * bounds and hit tests do not use.
 */
namespace Belrelio.Drawing
{
	public class DrawingRectangleGeometry : DrawingGeometry
	{
		public DrawingRectangleGeometry()
		{
		}

		public DrawingRectangleGeometry(Vector2D location, Vector2D size, double cornerRadius = 0)
		{
			this.Location = location;
			this.Size = size;
			this.CornerRadius = cornerRadius;
		}

		public Vector2D Location
		{
			get;
			set;
		}

		public Vector2D Size
		{
			get;
			set;
		}

		public double CornerRadius
		{
			get;
			set;
		}

		public override void Build(DrawingGeometryBuilder builder)
		{
			builder.BuildRectangleGeometry(this);
		}

		public override Rectangle2D BoundingBox
		{
			get
			{
				return new Rectangle2D(this.Location, this.Size);
			}
		}

		public override bool HitTest(Vector2D point, double tolerance)
		{
			// Grows the rectangle by tolerance on every side and tests containment, so inner
			// points hit as well. Example: Location (10,10), Size (20,5), tolerance 2 tests
			// against (8,8) with size (24,9).
			return new Rectangle2D(this.Location - new Vector2D(tolerance, tolerance), this.Size + new Vector2D(tolerance * 2, tolerance * 2)).Contains(point);
		}

		public override bool HitTestStroke(Vector2D point, double tolerance)
		{
			// Only points near the border count here, unlike HitTest.
			return new Rectangle2D(this.Location, this.Size).IsPointOnBorder(point, tolerance);
		}

		public override bool HitTestFill(Vector2D point)
		{
			return new Rectangle2D(this.Location, this.Size).Contains(point);
		}
	}
}
