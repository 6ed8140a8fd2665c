/*
 * Linear gradient with any number of stops between StartPoint and EndPoint. Sealing the fill also
 * seals its stop collection. Clone copies the points, the Absolute flag and the stops into a new
 * instance. ApplyTransform moves only the two points, while AlignToBounds re-fits them to a
 * rectangle and keeps their direction.
 */
using System;
using System.Linq;
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
    [StoredClass("MultiStepLinearFill")]
    public sealed class MultiStepLinearFill : GradientFillBase
    {
        /// <summary>
        /// Both points start at the origin, so a new fill has no direction, and AlignToBounds
        /// leaves it as it is until the points differ.
        /// </summary>
        private Vector2D startPoint = new Vector2D(0, 0);

        [StoredProperty]
        public Vector2D StartPoint
        {
            get { return startPoint; }
            set
            {
                CheckIsNotSealed();

                if (startPoint != value)
                {
                    startPoint = value;
                }
            }
        }

        private Vector2D endPoint = new Vector2D(0, 0);

        [StoredProperty]
        public Vector2D EndPoint
        {
            get { return endPoint; }
            set
            {
                CheckIsNotSealed();

                if (endPoint != value)
                {
                    endPoint = value;
                }
            }
        }

        /// <summary>
        /// Sealing Stops as well as the fill puts the stop list under the same seal as the points.
        /// </summary>
        protected override void SealInternal()
        {
            base.SealInternal();
            Stops.Seal();
        }

        public override Sealable Clone()
        {
            var result = new MultiStepLinearFill();
            result.StartPoint = StartPoint;
            result.EndPoint = EndPoint;
            result.Absolute = Absolute;
            Stops.CloneTo(result.Stops);
            return result;
        }

        /// <summary>
        /// Both points go through the transform, so the gradient moves, turns and scales with it
        /// while the stops keep their offsets.
        /// </summary>
        public override FillPattern ApplyTransform(Belrelio.AffineTransform transform)
        {
            var result = this.GetTypedClone();
            result.StartPoint = transform.Apply(StartPoint);
            result.EndPoint = transform.Apply(EndPoint);
            return result;
        }

        /// <summary>
        /// Keeps the gradient's direction, moves its middle to the bounds centre and stretches it
        /// to the pair of opposite edges it meets. That pair is left and right when the direction
        /// is nearer horizontal than the rectangle's diagonal (angle1), and top and bottom
        /// otherwise. sign keeps StartPoint on the side it came from. Example: bounds at the
        /// origin, 100 wide and 50 high, with vec (4,1) give k 0.25, so start becomes (0, 12.5) and
        /// end (100, 37.5).
        /// </summary>
        public override FillPattern AlignToBounds(Rectangle2D bounds)
        {
            var result = this.GetTypedClone();
            if (EndPoint != StartPoint)
            {
                var vec = EndPoint - StartPoint;
                double angle = vec.Angle;
                var angle1 = Math.Atan2(bounds.Height, bounds.Width);
                if (angle1 < 0) angle1 += 2 * Math.PI;
                // The three ranges pick directions within angle1 of 0, of π or of 2π, which takes
                // vec.Angle to lie between 0 and 2π.
                if (angle < angle1 || angle > Math.PI - angle1 && angle < Math.PI + angle1 || angle > 2 * Math.PI - angle1)
                {
                    var k = vec.Y / vec.X;
                    var sign = Math.Sign(vec.X);
                    result.StartPoint = bounds.Center - sign * new Vector2D(bounds.Size.X / 2, (bounds.Size.X / 2) *  k);
                    result.EndPoint = bounds.Center + sign * new Vector2D(bounds.Size.X / 2, (bounds.Size.X / 2) *  k);
                }
                else
                {
                    var k = vec.X / vec.Y;
                    var sign = Math.Sign(vec.Y);
                    result.StartPoint = bounds.Center - sign * new Vector2D((bounds.Size.Y / 2) * k, bounds.Size.Y / 2);
                    result.EndPoint = bounds.Center + sign * new Vector2D((bounds.Size.Y / 2) * k, bounds.Size.Y / 2);
                }
            }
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
            if (obj.GetType() != typeof(MultiStepLinearFill))
            {
                return false;
            }
            return Equals((MultiStepLinearFill)obj);
        }

        /// <summary>
        /// Stops are compared in list order, so the same stops in a different order make the fills
        /// unequal.
        /// </summary>
        public bool Equals(MultiStepLinearFill other)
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
            return other.startPoint.Equals(startPoint) &&
                other.endPoint.Equals(endPoint) &&
                Absolute == other.Absolute;
        }

        public override int GetHashCode()
        {
            var hashCode = (Stops != null ? Stops.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ startPoint.GetHashCode();
            hashCode = (hashCode * 397) ^ endPoint.GetHashCode();
            return hashCode;
        }

        public override void Visit(IFillPatternVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
