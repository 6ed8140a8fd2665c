/*
 * Cycle variant for Venn layouts, built around a center part. Each layout pass makes sure a
 * VennCycleCenter exists and sits last among the elements. The bounds are derived from the radius
 * scaled by Intersection, not from the parts.
 */
using Belrelio.Serialization;
using System;
using System.Collections.Generic;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("FlowCharts.VennCycle")]
	public class VennCycle : Cycle
	{
		public VennCycle()
		{}

		#region properties

		public static readonly AutomatedPropertyKey IntersectionPropertyKey = new AutomatedPropertyKey(new Vector2D(1.5, 1.5));
		public static readonly AutomatedPropertyKey ClearanceAnglePropertyKey = new AutomatedPropertyKey();

		[UpdatesLayout]
		[AutomatedProperty(IsNotNull = true)]
		[UpdatesVisuals]
		public Vector2D Intersection
		{
			get { return (Vector2D)GetValue(IntersectionPropertyKey); }
			set { SetValue(IntersectionPropertyKey, value); }
		}

		[UpdatesLayout]
		[UpdatesVisuals]
		[AutomatedProperty(IsNotNull=true, DefaultValue = 0.0)]
		public double ClearanceAngle
		{
			get { return (double)GetValue(ClearanceAnglePropertyKey); }
			set { SetValue(ClearanceAnglePropertyKey, value); }
		}

		#endregion

		protected override void OnLayout()
		{
			base.OnLayout();

			// Only the first center found is handled. A missing center is added, and one found
			// elsewhere is moved to the end, so the other parts keep indices 0 to n−2.
			VennCycleCenter center = null;
			foreach (CyclePartBase cyclePart in Elements)
			{
				VennCycleCenter v = cyclePart as VennCycleCenter;
				if (v != null)
				{
					center = v;
					break;
				}
			}

			if (center == null)
			{
				Elements.Add(new VennCycleCenter());
			}
			else
			if (center.Index != Elements.Count - 1)
			{
				Elements.Remove(center);
				Elements.Add(center);
			}
		}

		public override Rectangle2D Bounds
		{
			get
			{
				// The half-extent on each axis is Radius·(1 + Intersection). For example, Radius
				// 10 with the default (1.5, 1.5) gives a 50×50 box centered on Center.
				Vector2D absIntersection = new Vector2D(this.Radius * (1 + this.Intersection.X), this.Radius * (1 + this.Intersection.Y));
				return new Rectangle2D(this.Center - absIntersection, absIntersection * 2);
			}
		}
	}
}
