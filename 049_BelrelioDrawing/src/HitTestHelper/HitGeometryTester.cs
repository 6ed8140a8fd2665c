using Belrelio;
using Belrelio.Drawing;

using System.Linq;

namespace HitTestHelper;

/// <summary>
/// Decides whether a geometry, after an optional transform, crosses the given rectangle, by
/// reducing every shape to a cubic Bezier path.
/// </summary>
public class HitGeometryTester : DrawingGeometryBuilder
{
	private Rectangle2D rectangle;
	private AffineTransform geometryTransform;
	private bool isHit;

	public static bool HitTest(Rectangle2D rectangle, DrawingGeometry geometry, AffineTransform? geometryTransform = null)
	{
		HitGeometryTester hitTest = new()
		{
			rectangle = rectangle,
			geometryTransform = geometryTransform ?? AffineTransform.CreateIdentity()
		};
		
		geometry.Build( hitTest );

		return hitTest.isHit;
	}

	public override void BuildEllipseGeometry(DrawingEllipseGeometry ellipseGeometry)
	{
		BuildPathGeometry( DrawingPathUtilities.ConvertEllipseToPath( ellipseGeometry.Location, ellipseGeometry.Size ) );
	}

	public override void BuildRectangleGeometry(DrawingRectangleGeometry rectangleGeometry)
	{
		BuildPathGeometry( DrawingPathUtilities.ConvertRectangleToPath( rectangleGeometry.Location, rectangleGeometry.Size, rectangleGeometry.CornerRadius ) );
	}

	public override void BuildLineGeometry(DrawingLineGeometry lineGeometry)
	{
		BuildPathGeometry( DrawingPathUtilities.ConvertLineToPath( lineGeometry.StartPoint, lineGeometry.EndPoint ) );
	}

	public override void BuildGeometryGroup(DrawingGeometryGroup geometryGroup)
	{
		switch (geometryGroup.FillRule)
		{
			case DrawingFillRule.EvenOdd:
			{
				// Even-odd: hit only when an odd number of subgeometries cross, e.g. two crossing
				// subshapes give no hit.
				isHit = geometryGroup.SubGeometrys.Count( subGeometry => HitTest( rectangle, subGeometry, geometryTransform ) ) % 2 == 1;
				break;
			}
			// Nonzero: any crossing subgeometry is a hit. A fill rule other than these two leaves
			// the result false.
			case DrawingFillRule.Nonzero:
			{
				isHit = geometryGroup.SubGeometrys.Any( subGeometry => HitTest( rectangle, subGeometry, geometryTransform ) );
				break;
			}
		}
	}

	public override void BuildPathGeometry(DrawingPathGeometry pathGeometry)
	{
		DrawingBezierPathGeometry bezierPathGeometry = DrawingBezierPathGeometry.FromPathGeometry( pathGeometry );
		// The transform is applied after conversion to cubics so curved segments stay exact.
		isHit = Belrelio.Drawing.CubicBezierHelper.IsCrossRectangleAndPath( rectangle, bezierPathGeometry.Apply( geometryTransform ) );
	}
}
