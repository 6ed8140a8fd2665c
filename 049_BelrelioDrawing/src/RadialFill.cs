/*
 * Radial gradient given by a centre and radius plus an accumulated AffineTransform, with its stops
 * inherited from GradientFillBase. ApplyTransform composes the new transform onto Transform
 * instead of moving the centre. AlignToBounds discards any transform and fits the circle to a
 * rectangle. Sealing the fill also seals its stop collection.
 */
using System;
using System.Linq;
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
    [StoredClass("RadialFill")]
    public sealed class RadialFill : GradientFillBase
    {
        /// <summary>
        /// The defaults describe a circle that fills the unit square: centre (0.5, 0.5), radius 0.5
        /// and an identity transform.
        /// </summary>
        private Vector2D center = new Vector2D(0.5, 0.5);

        [StoredProperty]
        public Vector2D Center
        {
            get { return center; }
            set
            {
                CheckIsNotSealed();

                if (center != value)
                {
                    center = value;
                }
            }
        }

        private double radius = 0.5;

        [StoredProperty]
        public double Radius
        {
            get { return radius; }
            set
            {
                CheckIsNotSealed();

                if (radius != value)
                {
                    radius = value;
                }
            }
        }

        private AffineTransform transform = AffineTransform.CreateIdentity();

        [StoredProperty]
        public AffineTransform Transform
        {
            get { return transform; }
            set
            {
                CheckIsNotSealed();

                if (!transform.Equals(value))
                {
                    transform = value;
                }
            }
        }

        protected override void SealInternal()
        {
            base.SealInternal();
            Stops.Seal();
        }

        /// <summary>
        /// The properties are set through the setters on the new instance, the stops are copied
        /// with CloneTo, and Absolute is kept.
        /// </summary>
        public override Sealable Clone()
        {
            var result = new RadialFill();
            result.Center = Center;
            result.Radius = Radius;
            result.Transform = Transform;
            result.Absolute = Absolute;
            Stops.CloneTo(result.Stops);
            return result;
        }

        public override FillPattern ApplyTransform(Belrelio.AffineTransform transform)
        {
            var result = this.GetTypedClone();
            // Each call multiplies the current Transform by the new one, with the current one on
            // the left, so repeated calls accumulate rather than replace.
            result.Transform = Transform * transform;
            return result;
        }

        public override FillPattern AlignToBounds(Rectangle2D bounds)
        {
            // The circle is centred in the bounds with a radius of half the larger side. A 100 by
            // 40 rectangle gives radius 50, so the circle spans the full width. The transform is
            // reset to identity.
            var result = this.GetTypedClone();
            result.Center = bounds.Center;
            result.Radius = Math.Max(bounds.Size.X, bounds.Size.Y) / 2;
            result.Transform = AffineTransform.CreateIdentity();
            return result;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != typeof(RadialFill))
            {
                return false;
            }
            return Equals((RadialFill)obj);
        }

        /// <summary>
        /// Besides matching stops in order, equality needs the same centre, radius, transform and
        /// Absolute flag.
        /// </summary>
        public bool Equals(RadialFill other)
        {
            if (other is null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            if (other.Stops.Count != Stops.Count)
            {
                return false;
            }
            for (int i = 0; i < Stops.Count; i++)
            {
                if (!other.Stops[i].Equals(Stops[i]))
                {
                    return false;
                }
            }
            return other.center.Equals(center) &&
                other.radius.Equals(radius) &&
                other.Transform.Equals(transform) &&
                Absolute == other.Absolute;
        }

        public override int GetHashCode()
        {
            var hashCode = (Stops != null ? Stops.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ center.GetHashCode();
            hashCode = (hashCode * 397) ^ radius.GetHashCode();
            return hashCode;
        }

        public override void Visit(IFillPatternVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Returns black whatever the stops are, instead of the stop average that GradientFillBase
        /// computes.
        /// </summary>
        public override Color GetReplaceColor()
        {
            return Color.Black;
        }
    }
}
