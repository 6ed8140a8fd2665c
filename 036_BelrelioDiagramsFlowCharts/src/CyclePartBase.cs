/*
 * Abstract part of a Cycle that takes all its geometry from its parent: center, radius, element
 * count and its own position in the parent's element list. Each part covers an equal angular
 * sector, and its bounds are derived from that sector.
 */
using System;
using Belrelio.Serialization;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	public abstract class CyclePartBase : TextPart<Cycle>
	{
		protected CyclePartBase()
		{
		}

		public Vector2D Center
		{
			get
			{
				this.CheckParent();
				return Parent.Center;
			}
		}

		/// <summary>
		/// Every parent-derived property calls this guard, so a part not yet added to a Cycle
		/// throws instead of dereferencing null.
		/// </summary>
		private void CheckParent()
		{
			if (Parent == null)
				throw new Exception("Parent not defined");
		}

		public double Radius
		{
			get
			{
				this.CheckParent();
				return Parent.Radius;
			}
		}

		public int Count
		{
			get
			{
				this.CheckParent();
				return Parent.Elements.Count;
			}
		}

		public virtual int Index
		{
			get
			{
				this.CheckParent();
				return Parent.Elements.IndexOf(this);
			}
		}

		public double Angle
		{
			get
			{
				this.CheckParent();
				// Sectors are equal slices offset by the parent's StartAngle. With 4 parts, Index
				// 1 and StartAngle 0, the angle is 2π/4·1 = π/2.
				return 2 * Math.PI / Count * Index + Parent.StartAngle;
			}
		}

		#region geometry

		/// <summary>
		/// Takes the sector edges at Angle ± π/Count, half a slice each way, and bounds the two
		/// edge points on the circle together with the center.
		/// </summary>
		public virtual Rectangle2D Bounds
		{
			get
			{
				// compute points
				double delta = Math.PI / Count;
				Vector2D pointA = Center + Vector2D.FromPolar(Radius, Angle + delta);
				Vector2D pointB = Center + Vector2D.FromPolar(Radius, Angle - delta);

				// compute bounds
				return Rectangle2D.BuildByPoints(pointA, pointB, Center);
			}
		}

		public virtual Rectangle2D TextBounds
		{
			get { return Bounds; }
		}

		public virtual double TextRotation
		{
			get { return 0.0; }
		}

		#endregion

		public override Rectangle2D GetBoundingBox()
		{
			return Bounds;
		}
	}
}
