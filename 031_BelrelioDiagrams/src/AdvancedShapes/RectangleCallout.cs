/*
 * Draws a rectangle callout as one seven-point polygon: the rectangle's corners plus a pointer
 * that leaves one edge, reaches ActualControlPoint and returns. GetSideNumber picks the edge: 0 is
 * the top, 1 the right, 2 the bottom, and any other value the left. On every edge,
 * ActualLeftIndent is measured from the corner where the polygon's traversal reaches that edge.
 * ActualRightIndent is measured from the corner where it leaves. Both are fractions of that edge's
 * length.
 */
using System.Collections.Generic;

using Belrelio;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
	[StoredClass("Diagrams.RectangleCallout")]
	public class RectangleCallout : CalloutBase
	{
		private IList<Vector2D> GetPoints()
		{
			int side = GetSideNumber();

			switch (side)
			{
				case 0:
					return GetUpPoints();
				case 1:
					return GetRightPoints();
				case 2:
					return GetDownPoints();
				default:
					return GetLeftPoints();
			}
		}

		private IList<Vector2D> GetUpPoints()
		{
			double w = Size.X;
			double h = Size.Y;

			double cx = ActualControlPoint.X;
			double cy = ActualControlPoint.Y;

			var result = new List<Vector2D>();

			result.Add(new Vector2D(0, 0));
			result.Add(new Vector2D(0, h));
			result.Add(new Vector2D(w, h));
			result.Add(new Vector2D(w, 0));
			// Width 100, a left indent of 0.2 and a right indent of 0.3 put the pointer's base
			// points at x = 80 and x = 30, traversed right to left.
			result.Add(new Vector2D(w * (1 - ActualLeftIndent), 0));
			result.Add(new Vector2D(cx, cy));
			result.Add(new Vector2D(w * ActualRightIndent, 0));

			return result;
		}

		private IList<Vector2D> GetLeftPoints()
		{
			double w = Size.X;
			double h = Size.Y;

			double cx = ActualControlPoint.X;
			double cy = ActualControlPoint.Y;

			var result = new List<Vector2D>();

			result.Add(new Vector2D(0, 0));
			result.Add(new Vector2D(0, h * ActualLeftIndent));
			result.Add(new Vector2D(cx, cy));
			result.Add(new Vector2D(0, h - h * ActualRightIndent));
			result.Add(new Vector2D(0, h));
			result.Add(new Vector2D(w, h));
			result.Add(new Vector2D(w, 0));

			return result;
		}

		private IList<Vector2D> GetRightPoints()
		{
			double w = Size.X;
			double h = Size.Y;

			double cx = ActualControlPoint.X;
			double cy = ActualControlPoint.Y;

			var result = new List<Vector2D>();

			result.Add(new Vector2D(0, 0));
			result.Add(new Vector2D(0, h));
			result.Add(new Vector2D(w, h));
			// The right edge is walked upward from (w, h), so the left indent counts up from the
			// bottom corner.
			result.Add(new Vector2D(w, h - (ActualLeftIndent * h)));
			result.Add(new Vector2D(cx, cy));
			result.Add(new Vector2D(w, ActualRightIndent * h));
			result.Add(new Vector2D(w, 0));

			return result;
		}

		private IList<Vector2D> GetDownPoints()
		{
			double w = Size.X;
			double h = Size.Y;

			double cx = ActualControlPoint.X;
			double cy = ActualControlPoint.Y;

			var result = new List<Vector2D>();

			result.Add(new Vector2D(0, 0));
			result.Add(new Vector2D(0, h));
			result.Add(new Vector2D(ActualLeftIndent * w, h));
			result.Add(new Vector2D(cx, cy));
			result.Add(new Vector2D(w - ActualRightIndent * w, h));
			result.Add(new Vector2D(w, h));
			result.Add(new Vector2D(w, 0));

			return result;
		}

		protected override void DrawContent(IDrawingContext context)
		{
			// The points are rebuilt on every draw from the current size and control point.
			this.DrawPolygon(context, GetPoints());
		}
	}
}
