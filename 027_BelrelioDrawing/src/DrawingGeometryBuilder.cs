/*
 * Geometry kinds pass themselves to a builder that has one Build method per kind, so the builder
 * decides what each shape becomes. DrawingGeometryBuilderBase turns ellipses, rectangles and lines
 * into path geometries through DrawingContextTranslatorUtils and forwards them to
 * BuildPathGeometry. A subclass therefore only has to supply BuildPathGeometry and
 * BuildGeomtryGroup.
 */
namespace Belrelio.Drawing
{
	public abstract class DrawingGeometryBuilder
	{
		public abstract void BuildEllipseGeometry(DrawingEllipseGeometry ellipseGeometry);
		public abstract void BuildRectangleGeometry(DrawingRectangleGeometry rectangleGeometry);
		public abstract void BuildPathGeometry(DrawingPathGeometry pathGeometry);
		public abstract void BuildLineGeomtry(DrawingLineGeometry lineGeometry);
		public abstract void BuildGeomtryGroup(DrawingGeometryGroup geometryGroup);
	}
	
	/// <summary>
	/// Stays abstract because BuildPathGeometry and BuildGeomtryGroup still have no body here.
	/// </summary>
	public abstract class DrawingGeometryBuilderBase: DrawingGeometryBuilder
	{
		public override void BuildEllipseGeometry(DrawingEllipseGeometry ellipseGeometry)
		{
			BuildPathGeometry(DrawingContextTranslatorUtils.ConvertEllipseToPath(ellipseGeometry.Location, ellipseGeometry.Size));
		}
		
		public override void BuildRectangleGeometry(DrawingRectangleGeometry rectangleGeometry)
		{
			BuildPathGeometry(DrawingContextTranslatorUtils.ConvertRectangleToPath(rectangleGeometry.Location, rectangleGeometry.Size, rectangleGeometry.CornerRadius));
		}
		
		public override void BuildLineGeomtry(DrawingLineGeometry lineGeometry) 
		{
			BuildPathGeometry(DrawingContextTranslatorUtils.ConvertLineToPath(lineGeometry.StartPoint, lineGeometry.EndPoint));
		}

	}
}
