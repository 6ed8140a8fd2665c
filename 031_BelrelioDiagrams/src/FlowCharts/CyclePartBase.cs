/*
 * Places parts in equal angular slots around a Cycle parent. All geometry reads the parent's
 * center, radius, element list and start angle, and throws when no parent is set. The default
 * bounds span half a slot on either side of Angle: they form the box around the center and the two
 * slot-edge points on the circle.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	public abstract class CyclePartBase : TextPart<Cycle>
	{
		private void CheckParent()
		{
			if (Parent == null)
				throw new Exception("Parent not defined");
		}

		public Vector2D Center
		{
			get
			{
				CheckParent();
				return Parent.Center;
			}
		}

		public double Radius
		{
			get
			{
				CheckParent();
				return Parent.Radius;
			}
		}

		public int Count
		{
			get
			{
				CheckParent();
				return Parent.Elements.Count;
			}
		}

		public virtual int Index
		{
			get
			{
				CheckParent();
				return Parent.Elements.IndexOf(this);
			}
		}

		public double Angle
		{
			get
			{
				CheckParent();
				// With four elements and start angle 0, index 1 gets π/2.
				return (Math.PI * 2 / Count) * Index + Parent.StartAngle;
			}
		}

		public override Rectangle2D GetBoundingBox() => Bounds;

		public virtual Rectangle2D Bounds
		{
			get
			{
				var angle = Math.PI / Count;
				var pointA = Center + Vector2D.FromPolar(Radius, Angle + angle);
				var pointB = Center + Vector2D.FromPolar(Radius, Angle - angle);
				return Rectangle2D.BuildByPoints(pointA, pointB, Center);
			}
		}

		public virtual Rectangle2D TextBounds => Bounds;

		public virtual double TextRotation => 0;
	}
}
