/*
 * Draws a teardrop as two cubic Bézier curves, one per side, from the top centre down to the
 * bottom centre and back.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
	/// <summary>
	/// Represents a teardrop in flow diagrams.
	/// </summary>
	[StoredClass("Diagrams.Teardrop")]
	public class Teardrop : TextBlockBase
	{
		protected override void DrawContent(IDrawingContext context)
		{
			double sizeX = Size.X, sizeY = Size.Y;
			double dx = sizeX / 3;
			double dy = sizeY / 3;
			double hy = sizeY * 9 / 10;
			// The side control points lie a third of the width outside the box, which rounds the
			// body; for width 30 the lower left one sits at x = -10.
			Vector2D[] points = new Vector2D[]
			{
				new Vector2D(sizeX / 2, 0), 
				new Vector2D(sizeX / 4 - dx, dy), 
				new Vector2D(-dx, hy), 
				new Vector2D(sizeX / 2, sizeY),
				new Vector2D(sizeX + dx, hy),
				new Vector2D(sizeX * 3 / 4 + dx, dy),
			};
			DrawingPathGeometry path = new DrawingPathGeometry()
			{
				StartPoint = points[0]
			};
			path.AddCubicBezier(points[1], points[2], points[3]);
			path.AddCubicBezier(points[4], points[5], points[0]);
			this.DrawGeometry(context, path);
		}
	}
}
