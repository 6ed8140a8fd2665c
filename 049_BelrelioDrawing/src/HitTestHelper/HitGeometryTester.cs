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
	/// <summary>
	/// Only outline crossings count: a rectangle wholly inside a closed shape is no hit.
	/// </summary>
	private bool outlineOnly;

	public static bool HitTest(Rectangle2D rectangle, DrawingGeometry geometry, AffineTransform? geometryTransform = null)
	{
		return HitTest( rectangle, geometry, geometryTransform, false );
	}

	private static bool HitTest(Rectangle2D rectangle, DrawingGeometry geometry, AffineTransform? geometryTransform, bool outlineOnly)
	{
		HitGeometryTester hitTest = new()
		{
			rectangle = rectangle,
			geometryTransform = geometryTransform ?? AffineTransform.CreateIdentity(),
			outlineOnly = outlineOnly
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
				// Even-odd: a crossing outline is a hit. Otherwise the rectangle lies wholly inside or
				// outside each subgeometry, and it is filled only inside an odd number of them.
				isHit = geometryGroup.SubGeometrys.Any( subGeometry => HitTest( rectangle, subGeometry, geometryTransform, true ) )
					|| !outlineOnly && geometryGroup.SubGeometrys.Count( subGeometry => HitTest( rectangle, subGeometry, geometryTransform ) ) % 2 == 1;
				break;
			}
			// Nonzero: any crossing subgeometry is a hit. A fill rule other than these two leaves
			// the result false.
			case DrawingFillRule.Nonzero:
			{
				isHit = geometryGroup.SubGeometrys.Any( subGeometry => HitTest( rectangle, subGeometry, geometryTransform, outlineOnly ) );
				break;
			}
		}
	}

	public override void BuildPathGeometry(DrawingPathGeometry pathGeometry)
	{
		DrawingBezierPathGeometry bezierPathGeometry = DrawingBezierPathGeometry.FromPathGeometry( pathGeometry );
		if (outlineOnly)
		{
			// The closed outline, tested as an open path, is not tested for containment.
			bezierPathGeometry.MakeComplete();
			bezierPathGeometry.IsClosed = false;
		}
		// The transform is applied after conversion to cubics so curved segments stay exact.
		isHit = Belrelio.Drawing.CubicBezierHelper.IsCrossRectangleAndPath( rectangle, bezierPathGeometry.Apply( geometryTransform ) );
	}
}
