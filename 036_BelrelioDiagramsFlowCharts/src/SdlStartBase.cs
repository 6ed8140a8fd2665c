/*
 * Base for SDL start shapes: a band with straight top and bottom edges and rounded ends, plus
 * vertical dividers at one sixth and five sixths of the width. GetPoint and GetCurvePoint give
 * subclasses the divider ends and the midpoints of the four corner curves, for drawing extra
 * strokes.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	public class SdlStartBase : TextBlockBase
	{
		protected override void DrawContent(IDrawingContext context)
		{
			DrawingPathGeometry path = new DrawingPathGeometry(this.Size.MultiplyComponents(1.0 / 6.0, 0), true, true);
			path.AddLine(this.Size.MultiplyComponents(1 - 1.0 / 6.0, 0));
			// Each end is made of two quadratic curves, each controlled by a corner. They join the
			// divider ends at the mid-height of that side.
			path.AddQuadraticBezier(this.Size.MultiplyComponents(1, 0), this.Size.MultiplyComponents(1, 0.5));
			path.AddQuadraticBezier(this.Size.MultiplyComponents(1, 1), this.Size.MultiplyComponents(1 - 1.0 / 6.0, 1));
			path.AddLine(this.Size.MultiplyComponents(1.0 / 6.0, 1));
			path.AddQuadraticBezier(this.Size.MultiplyComponents(0, 1), this.Size.MultiplyComponents(0, 0.5));
			path.AddQuadraticBezier(this.Size.MultiplyComponents(0, 0), this.Size.MultiplyComponents(1.0 / 6.0, 0));

			this.DrawGeometry(context, path);

			this.DrawLine(context, this.Size.MultiplyComponents(1.0 / 6.0, 0), this.Size.MultiplyComponents(1.0 / 6.0, 1));
			this.DrawLine(context, this.Size.MultiplyComponents(1 - 1.0 / 6.0, 0), this.Size.MultiplyComponents(1 - 1.0 / 6.0, 1));
		}

		protected Vector2D GetPoint(bool isLeft, bool isTop)
		{
			return this.Size.MultiplyComponents(isLeft ? 1.0 / 6.0 : 1 - 1.0 / 6.0, isTop ? 0 : 1);
		}

		/// <summary>
		/// A quadratic Bézier at t = 0.5 is 0.25·start + 0.5·control + 0.25·end. For the top-left
		/// curve this gives (X/24, Y/8), mirrored for the other corners. For example, Size (120,
		/// 80) gives (5, 10), or (115, 70) at the bottom right.
		/// </summary>
		protected Vector2D GetCurvePoint(bool isLeft, bool isTop)
		{
			Vector2D pointA = this.Size.MultiplyComponents(1.0 / 6.0, 0);
			Vector2D pointB = Vector2D.Empty;
			Vector2D pointC = this.Size.MultiplyComponents(0, 0.5);

			Vector2D res = 0.25 * pointA + 0.5 * pointB + 0.25 * pointC;
			if (!isLeft)
				res.X = Size.X - res.X;

			if (!isTop)
				res.Y = Size.Y - res.Y;

			return res;
		}
	}
}
