/*
 * Holds a rectangle's location, size and corner radius as settable values and passes itself to a
 * DrawingGeometryBuilder in Build, so the builder decides how to render it.
 */
namespace Belrelio.Drawing
{
	public class DrawingRectangleGeometry : DrawingGeometry
	{
		public DrawingRectangleGeometry()
		{
		}

		/// <summary>
		/// cornerRadius defaults to 0, giving square corners.
		/// </summary>
		public DrawingRectangleGeometry(Vector2D location, Vector2D size, double cornerRadius = 0)
		{
			Location = location;
			Size = size;
			CornerRadius = cornerRadius;
		}

		public Vector2D Location { get; set; }
		public Vector2D Size { get; set; }
		public double CornerRadius { get; set; }

		public override void Build(DrawingGeometryBuilder builder)
		{
			builder.BuildRectangleGeometry(this);
		}
	}
}
