/*
 * Holds child geometries as one geometry. Its bounding box is the union of the children's boxes
 * and is cached until Add clears it. Each hit test walks the children in list order and stops at
 * the first hit. Build hands the group itself to the builder, so going into the children is the
 * builder's job.
 */
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing
{
	public class DrawingGeometryGroup : DrawingGeometry
	{
		/// <summary>
		/// Cached union of child bounds; Add resets it, a change made to SubGeometrys directly does
		/// not.
		/// </summary>
		private Rectangle2D bounds = Rectangle2D.Empty;

		public List<DrawingGeometry> SubGeometrys
		{
			get;
			set;
		}

		public DrawingFillRule FillRule
		{
			get;
			set;
		}

		/// <summary>
		/// Defaults to EvenOdd; the hit tests below do not read FillRule.
		/// </summary>
		public DrawingGeometryGroup(DrawingFillRule fillRule = DrawingFillRule.EvenOdd)
		{
			this.SubGeometrys = new List<DrawingGeometry>();
			this.FillRule = fillRule;
		}

		public void Add(DrawingGeometry geometry)
		{
			this.SubGeometrys.Add(geometry);
			this.bounds = Rectangle2D.Empty;
		}

		public override void Build(DrawingGeometryBuilder builder)
		{
			// Children are not visited here; BuildGeometryGroup receives the whole group.
			builder.BuildGeometryGroup(this);
		}

		public override Rectangle2D BoundingBox
		{
			get
			{
				// An empty union, from no children or only empty children, is never cached and is
				// worked out again on each read.
				if (this.bounds.IsEmpty)
				{
					this.bounds = Rectangle2D.UnionAll(this.SubGeometrys.Select(g => g.BoundingBox));
				}
				return this.bounds;
			}
		}

		public override bool HitTest(Vector2D point, double tolerance)
		{
			foreach (var subGeometry in this.SubGeometrys)
			{
				if (subGeometry.HitTest(point, tolerance))
				{
					return true;
				}
			}
			return false;
		}

		public override bool HitTestStroke(Vector2D point, double tolerance)
		{
			foreach (var subGeometry in this.SubGeometrys)
			{
				if (subGeometry.HitTestStroke(point, tolerance))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Each child is tested on its own, so a point inside any child counts as filled, whatever
		/// FillRule says about overlaps.
		/// </summary>
		public override bool HitTestFill(Vector2D point)
		{
			foreach (var subGeometry in this.SubGeometrys)
			{
				if (subGeometry.HitTestFill(point))
				{
					return true;
				}
			}

			return false;
		}
	}
}
