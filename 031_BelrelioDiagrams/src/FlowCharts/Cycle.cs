/*
 * Defines the base for circular groups of parts placed around Center at Radius, starting from
 * StartAngle. When there are no parts, the bounds are the circle itself; otherwise they are the
 * union of the parts' boxes. The transformer moves and resizes the group by its centre and radius,
 * so the group stays a circle. The initializer places a dropped cycle at the drop point.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System.ComponentModel;
using System;
using System.Linq;

namespace Belrelio.Diagrams.FlowCharts
{
	public abstract class Cycle : Complex<CyclePartBase>, IGroup
	{
		public static readonly AutomatedPropertyKey CenterPropertyKey = new AutomatedPropertyKey(Vector2D.Empty);

		[AutomatedProperty(IsNotNull = true)]
		[UpdatesLayout]
		[UpdatesVisuals(true)]
		public Vector2D Center { get => (Vector2D)GetValue(CenterPropertyKey); set => SetValue(CenterPropertyKey, value); }

		public static readonly AutomatedPropertyKey RadiusPropertyKey = new AutomatedPropertyKey();

		[AutomatedProperty(DefaultValue = 0.0, IsNotNull = true)]
		[UpdatesLayout]
		[UpdatesVisuals]
		public double Radius { get => (double)GetValue(RadiusPropertyKey); set => SetValue(RadiusPropertyKey, value); }

		public static readonly AutomatedPropertyKey StartAnglePropertyKey = new AutomatedPropertyKey();

		[AutomatedProperty(DefaultValue = 0.0, IsNotNull = true)]
		[UpdatesLayout]
		[UpdatesVisuals]
		public double StartAngle { get => (double)GetValue(StartAnglePropertyKey); set => SetValue(StartAnglePropertyKey, value); }

		/// <summary>
		/// Count is the number of parts, and the parts use it to divide the circle into steps.
		/// </summary>
		public int Count => Elements.Count;

		public override Rectangle2D GetBoundingBox() => Bounds;

		public virtual Rectangle2D Bounds
		{
			get
			{
				if (Elements.Count == 0)
				{
					var center = Center;
					var radius = Radius;
					return new Rectangle2D(center - new Vector2D(radius, radius), new Vector2D(radius * 2, radius * 2));
				}

				// Starts the union from the first part's box, so the loop below runs only over the
				// remaining parts.
				var rect = Elements[0].GetBoundingBox();
				for (int i = 1; i < Elements.Count; i++)
				{
					rect |= Elements[i].GetBoundingBox();
				}

				return rect;
			}
		}

		protected internal override void OnLayout()
		{
			base.OnLayout();
			// Every part is invalidated after layout, because each part's shape depends on the
			// cycle's shared centre and radius.
			InvalidateParts();
		}
	}

    [Transformer(typeof(Cycle))]
    public class CycleTransformer : Transformer<Cycle>
    {
        public override LogicalBounds GetLogicalBounds()
        {
            return new LogicalBounds(Element.Bounds.Location,
                                     Element.Bounds.Size,
                                     0);
        }

        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            Element.Center = newLogicalBounds.GetCenter();
            // Half of the shorter side becomes the radius, so stretching the bounds to 200×100
            // gives radius 50 and the shape stays a circle.
            Element.Radius = Math.Min(newLogicalBounds.Size.X, newLogicalBounds.Size.Y) / 2;
        }

        public override void ApplyAffineTransform(AffineTransform transform)
        {
            Element.Center = transform.Apply(Element.Center);
            double r = Element.Radius;
            // Transforms the circle's bounding square rather than the radius itself, then keeps
            // half of its shorter side. Under non-uniform scaling, the smaller factor wins.
            var bounds = new LogicalBounds(Element.Center - new Vector2D(r, r), new Vector2D(r * 2, r * 2), 0);
            bounds = bounds.ApplyAffineTransform(transform);
            Element.Radius = Math.Min(bounds.Size.X, bounds.Size.Y) / 2;
        }
    }

    [Initializer(typeof(Cycle))]
    public class CycleInitializer : Initializer<Cycle>
    {
        public override void Drop(Cycle element, Vector2D point)
        {
            element.Center = point;
            // The radius is multiplied by 7, not set to a value, so a radius of 0 stays 0.
            element.Radius *= 7;
        }
    }
}
