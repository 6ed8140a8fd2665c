/*
 * Appends a drawing geometry to an Android Path: BuildGeometry hands a builder bound to that path
 * to the geometry's own Build method, and the overrides append one figure or recurse into group
 * members, so a whole group accumulates into one shared path.
 */
using Android.Graphics;
using Belrelio;

namespace Belrelio.Drawing
{
	public class GeometryBuilder : DrawingGeometryBuilderBase
	{
		public static void BuildGeometry(DrawingGeometry geometry, Path path)
		{
			GeometryBuilder builder = new GeometryBuilder(path);
			geometry.Build(builder);
		}

		private GeometryBuilder(Path path)
		{
			this.path = path;
		}

		private Path path;

		public override void BuildPathGeometry(DrawingPathGeometry pathGeometry)
		{
			path.MoveTo((float)pathGeometry.StartPoint.X, (float)pathGeometry.StartPoint.Y);
			Vector2D currentPoint = pathGeometry.StartPoint;
			// SegmentBuilder returns each segment's end point, which becomes the start of the
			// next.
			foreach (DrawingSegment segment in pathGeometry.Segments)
				currentPoint = SegmentBuilder.Build(segment, path, currentPoint);
			if (pathGeometry.IsClosed)
				path.Close();
		}

		public override void BuildGeometryGroup(DrawingGeometryGroup geometryGroup)
		{
			foreach (DrawingGeometry subGeometry in geometryGroup.SubGeometrys)
				BuildGeometry(subGeometry, path);
		}
	}
}
