using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Base helper class for pseudo-3D visual elements
	/// </summary>
	public abstract class Pseudo3DElement : TextBlockBase
	{
		/// <summary>
		/// Gets points in the visual element space which belong to the rear edges
		/// </summary>
		public abstract IEnumerable<Vector2D> GetRearPoints();

		/// <summary>
		/// Subclasses draw the front face here; it is called last so it covers the depth faces.
		/// </summary>
		public abstract void DrawMainElement(IDrawingContext context);
		public abstract void DrawDepthElement(IDrawingContext context);

		/// <summary>
		/// Provides a depth vector of the drawing
		/// </summary>
		[AutomatedProperty(IsNotNull = true)]
		[UpdatesVisuals]
		[UpdateConnections]
		public virtual Vector2D DepthVector
		{
			get { return (Vector2D)GetValue(DepthVectorPropertyKey); }
			set { SetValue(DepthVectorPropertyKey, value); }
		}

		/// <summary>
		/// Default depth points 10 right and 10 up, since negative Y is upward.
		/// </summary>
		public static readonly AutomatedPropertyKey DepthVectorPropertyKey = new AutomatedPropertyKey(new Vector2D(10, -10));

		/// <summary>
		/// Actual depth vector
		/// </summary>
		public virtual Vector2D ActualDepthVector
		{
			get { return DepthVector; }
			// Only this setter clamps; setting DepthVector directly bypasses DepthVectorBounds.
			set { DepthVector = DepthVectorBounds.Clamp(value); }
		}

		/// <summary>
		/// Bounds for depth vector
		/// </summary>
		public virtual Rectangle2D DepthVectorBounds
		{
			get
			{
				// X ranges 0..Size.X and Y ranges -Size.Y..0, so depth never exceeds the element
				// or points downward.
				return new Rectangle2D(0, -Size.Y, Size.X, Size.Y);
			}
		}

		/// <summary>
		/// Constructs native polygon points by depth vector
		/// </summary>
		/// <param name="points">Source point</param>
		protected List<Vector2D> ConstructDepthPolygonData(List<Vector2D> points)
		{
			int number = points.Count;
			var delta = ActualDepthVector;
			var bounds = new Rectangle2D(Vector2D.Empty, Size);
			// Walks backward so appended offset points come out in reverse order, closing the
			// outline; for rear points A,B,C the result is A,B,C,C',B',A'.
			for (int i = number - 1; i >= 0; i--)
			{
				// Source points are clamped in place, so the caller's list is modified.
				points[i] = bounds.Clamp(points[i]);
				points.Add(bounds.Clamp(points[i] + delta));
			}
			return points;
		}

		/// <summary>
		/// Constructs native drawing polygon data by rear edges points
		/// </summary>
		protected List<Vector2D> ConstructDepthPolygonDataByRearPoints()
		{
			return ConstructDepthPolygonData(GetRearPoints().ToList());
		}

		private void DrawRear(IDrawingContext context)
		{
			var points = GetRearPoints().ToArray();
			var delta = ActualDepthVector;
			var bounds = new Rectangle2D(Vector2D.Empty, Size);
			// Skips the first and last rear points; only inner corners get a receding edge line.
			for (int i = 1; i < points.Length - 1; i++)
			{
				this.DrawLine(context, bounds.Clamp(points[i]), bounds.Clamp(points[i] + delta));
			}
		}

		/// <inheritdoc/>
		protected override void DrawContent(IDrawingContext context)
		{
			// Depth first, rear edges next, front face last, so later layers overdraw earlier
			// ones.
			DrawDepthElement(context);
			DrawRear(context);
			DrawMainElement(context);
		}
	}
}
