/*
 * Gives a flat element a pseudo-3D look by offsetting a set of rear outline points by a depth
 * vector and drawing them behind the main shape. DrawContent paints in a fixed order: the depth
 * face, then the rear edges, then the main element on top, so later layers cover earlier ones.
 * Both the depth polygon and the rear edges clamp every point into the element's own Size
 * rectangle.
 */
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.Base
{
	public abstract class Pseudo3DElement : TextBlockBase
	{
		/// <summary>
		/// Default depth offset is (10, -10).
		/// </summary>
		public static readonly AutomatedPropertyKey DepthVectorPropertyKey = new AutomatedPropertyKey(new Vector2D(10, -10));

		protected Pseudo3DElement()
		{
		}

		[UpdatesVisuals]
		[AutomatedProperty(IsNotNull = true)]
		[UpdateConnections]
		public virtual Vector2D DepthVector
		{
			get { return (Vector2D)this.GetValue(DepthVectorPropertyKey); }
			set { this.SetValue(DepthVectorPropertyKey, value); }
		}

		/// <summary>
		/// Getting returns DepthVector as stored, while setting clamps the value into
		/// DepthVectorBounds first.
		/// </summary>
		public virtual Vector2D ActualDepthVector
		{
			get { return this.DepthVector; }
			set { this.DepthVector = this.DepthVectorBounds.Clamp(value); }
		}

		public virtual Rectangle2D DepthVectorBounds
		{
			get { return new Rectangle2D(0, -this.Size.Y, this.Size.X, this.Size.Y); }
		}

		public abstract IEnumerable<Vector2D> GetRearPoints();

		public abstract void DrawMainElement(IDrawingContext context);

		public abstract void DrawDepthElement(IDrawingContext context);

		/// <summary>
		/// Edits the passed list in place and returns it. Walking backwards clamps each original
		/// point, then appends its clamped shifted copy, so the shifted points come out in reverse.
		/// For rear points A, B the result is A, B, B', A', which forms a closed outline.
		/// </summary>
		protected List<Vector2D> ConstructDepthPolygonData(List<Vector2D> points)
		{
			var count = points.Count;

			var depthVector = this.ActualDepthVector;
			var bounds = new Rectangle2D(Vector2D.Empty, this.Size);

			for (int i = count - 1; i >= 0; i--)
			{
				points[i] = bounds.Clamp(points[i]);
				points.Add(bounds.Clamp(points[i] + depthVector));
			}

			return points;
		}

		protected List<Vector2D> ConstructDepthPolygonDataByRearPoints()
		{
			return this.ConstructDepthPolygonData(this.GetRearPoints().ToList());
		}

		/// <summary>
		/// Skips the first and last rear points and draws one edge from each interior point to its
		/// shifted copy.
		/// </summary>
		private void DrawRear(IDrawingContext context)
		{
			var points = this.GetRearPoints().ToArray();
			var depthVector = this.ActualDepthVector;
			var bounds = new Rectangle2D(Vector2D.Empty, this.Size);

			for (int i = 1; i < points.Length - 1; i++)
			{
				this.DrawLine(context, bounds.Clamp(points[i]), bounds.Clamp(points[i] + depthVector));
			}
		}

		protected override void DrawContent(IDrawingContext context)
		{
			this.DrawDepthElement(context);
			this.DrawRear(context);
			this.DrawMainElement(context);
		}
	}
}
