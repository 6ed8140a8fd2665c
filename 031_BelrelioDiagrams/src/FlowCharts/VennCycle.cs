/*
 * Cycle variant for Venn diagrams. Intersection scales each circle's radius per axis, and
 * ClearanceAngle shrinks the turn shared by the outer parts. Each layout pass makes sure a
 * VennCycleCenter element sits last.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("FlowCharts.VennCycle")]
	public class VennCycle : Cycle
	{
		public static readonly AutomatedPropertyKey IntersectionPropertyKey = new AutomatedPropertyKey(new Vector2D(1.5, 1.5));

		[AutomatedProperty(IsNotNull = true)]
		[UpdatesLayout]
		[UpdatesVisuals]
		public Vector2D Intersection { get => (Vector2D)GetValue(IntersectionPropertyKey); set => SetValue(IntersectionPropertyKey, value); }

		public static readonly AutomatedPropertyKey ClearanceAnglePropertyKey = new AutomatedPropertyKey();

		[AutomatedProperty(DefaultValue = 0.0, IsNotNull = true)]
		[UpdatesLayout]
		[UpdatesVisuals]
		public double ClearanceAngle { get => (double)GetValue(ClearanceAnglePropertyKey); set => SetValue(ClearanceAnglePropertyKey, value); }

		protected internal override void OnLayout()
		{
			base.OnLayout();

			VennCycleCenter center = null;
			foreach (var element in Elements)
			{
				if (element is VennCycleCenter vcc)
				{
					center = vcc;
					break;
				}
			}

			// Appending the center, or moving it to the end, keeps the outer parts at indices 0 to
			// Count-2, which VennCyclePart's spacing assumes.
			if (center == null)
			{
				Elements.Add(new VennCycleCenter());
			}
			else if (center.Index != Elements.Count - 1)
			{
				Elements.Remove(center);
				Elements.Add(center);
			}
		}

		public override Rectangle2D Bounds
		{
			get
			{
				// Radius 100 with the default Intersection (1.5, 1.5) extends 250 from Center in
				// each direction.
				var r = new Vector2D(Radius * (1 + Intersection.X), Radius * (1 + Intersection.Y));
				return new Rectangle2D(Center - r, r * 2);
			}
		}
	}
}
