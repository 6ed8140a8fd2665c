/*
 * Abstract ring-shaped composite whose elements are CyclePartBase parts arranged around a shared
 * Center, at a shared Radius, starting from StartAngle. The three values are stored through
 * automated property keys. Each part reads them back through its Parent. After the base handling
 * of a layout pass or of a change to the element collection, InvalidateParts is called.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	public abstract class Cycle : Complex<CyclePartBase>, IGroup
	{
		protected Cycle()
		{}

		#region properties

		/// <summary>
		/// Center takes its Vector2D.Empty default from the key, while Radius and StartAngle take
		/// their 0.0 default from the attributes below.
		/// </summary>
		public static readonly AutomatedPropertyKey CenterPropertyKey = new AutomatedPropertyKey(Vector2D.Empty);
		public static readonly AutomatedPropertyKey RadiusPropertyKey = new AutomatedPropertyKey();
		public static readonly AutomatedPropertyKey StartAnglePropertyKey = new AutomatedPropertyKey();

		[UpdatesVisuals(true)]
		[UpdatesLayout]
		[AutomatedProperty(IsNotNull = true)]
		public Vector2D Center
		{
			get { return (Vector2D)GetValue(CenterPropertyKey); }
			set { SetValue(CenterPropertyKey, value); }
		}

		[UpdatesLayout]
		[UpdatesVisuals]
		[AutomatedProperty(IsNotNull=true, DefaultValue = 0.0)]
		public double Radius
		{
			get { return (double)GetValue(RadiusPropertyKey); }
			set { SetValue(RadiusPropertyKey, value); }
		}

		[UpdatesVisuals]
		[UpdatesLayout]
		[AutomatedProperty(IsNotNull=true, DefaultValue = 0.0)]
		public double StartAngle
		{
			get { return (double)GetValue(StartAnglePropertyKey); }
			set { SetValue(StartAnglePropertyKey, value); }
		}

		#endregion

		public int Count
		{
			get { return Elements.Count; }
		}

		/// <summary>
		/// With no elements this returns the square that circumscribes the circle. For example,
		/// Center (10,10) and Radius 5 give corner (5,5) and size (10,10). Otherwise it is the
		/// union of every element's bounding box, seeded with the first one so that no empty
		/// rectangle is merged in.
		/// </summary>
		public virtual Rectangle2D Bounds
		{
			get 
			{
				if (Elements.Count == 0)
				{
					Vector2D center = this.Center;
					double radius = this.Radius;
					return new Rectangle2D(center - new Vector2D(radius, radius), new Vector2D(radius * 2, radius * 2));
				}

				Rectangle2D bounds = Elements[0].GetBoundingBox();
				for (int i = 1; i < Elements.Count; i++)
					bounds |= Elements[i].GetBoundingBox();
				return bounds;
			}
		}

		public override Rectangle2D GetBoundingBox()
		{
			return Bounds;
		}

		protected override void OnLayout()
		{
			base.OnLayout();
			// This runs after the base so that the parts are invalidated against the freshly
			// laid-out state.
			this.InvalidateParts();
		}

		protected override void OnElementsCollectionChanged()
		{
			base.OnElementsCollectionChanged();
			this.InvalidateParts();
		}
	}
}
