/*
 * Gives each geometry type its own builder method, and each geometry's Build calls the one that
 * matches its type. DrawingGeometryBuilderBase turns ellipses, rectangles and lines into paths
 * with DrawingPathUtilities and passes them to BuildPathGeometry. A subclass that keeps these
 * overrides therefore only has to implement paths and groups.
 */
namespace Belrelio.Drawing
{
	public abstract class DrawingGeometryBuilder
	{
		public abstract void BuildEllipseGeometry(DrawingEllipseGeometry ellipseGeometry);

		public abstract void BuildRectangleGeometry(DrawingRectangleGeometry rectangleGeometry);

		public abstract void BuildPathGeometry(DrawingPathGeometry pathGeometry);

		public abstract void BuildLineGeometry(DrawingLineGeometry lineGeometry);

		public abstract void BuildGeometryGroup(DrawingGeometryGroup geometryGroup);
	}

	public abstract class DrawingGeometryBuilderBase : DrawingGeometryBuilder
	{
		public override void BuildEllipseGeometry(DrawingEllipseGeometry ellipseGeometry)
		{
			this.BuildPathGeometry(DrawingPathUtilities.ConvertEllipseToPath(ellipseGeometry.Location, ellipseGeometry.Size));
		}

		public override void BuildRectangleGeometry(DrawingRectangleGeometry rectangleGeometry)
		{
			// CornerRadius is passed on to the path conversion here; the rectangle's own bounds
			// and hit tests do not use it.
			this.BuildPathGeometry(DrawingPathUtilities.ConvertRectangleToPath(rectangleGeometry.Location, rectangleGeometry.Size, rectangleGeometry.CornerRadius));
		}

		public override void BuildLineGeometry(DrawingLineGeometry lineGeometry)
		{
			this.BuildPathGeometry(DrawingPathUtilities.ConvertLineToPath(lineGeometry.StartPoint, lineGeometry.EndPoint));
		}
	}
}
