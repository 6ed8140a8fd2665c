/*
 * A line segment between two points with an IsHint flag, compared by value. Equality and the hash
 * code use Start, End and IsHint together.
 */
namespace Belrelio.Drawing
{
    public class SnapSegment
    {
        public SnapSegment()
        {
        }
        public SnapSegment(Vector2D start, Vector2D end)
            : this()
        {
            Start = start;
            End = end;
        }
        public Vector2D Start { get; set; }
        public Vector2D End { get; set; }
        public bool IsHint { get; set; }

        /// <summary>
        /// The new segment gets the shifted points but not IsHint, which is false on the new
        /// segment.
        /// </summary>
        public SnapSegment Translate(Vector2D delta)
        {
            return new SnapSegment(Start + delta, End + delta);
        }

        public bool Equals(SnapSegment other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return other.Start.Equals(Start) && other.End.Equals(End) && other.IsHint.Equals(IsHint);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Because this compares exact types, an instance of a derived type never equals a
            // SnapSegment here.
            if (obj.GetType() != typeof(SnapSegment)) return false;
            return Equals((SnapSegment)obj);
        }

        /// <summary>
        /// Arithmetic wraps on overflow inside unchecked. All three properties are settable, and
        /// changing one alters the hash, so a segment should not be changed while it is used as a
        /// dictionary or set key.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int result = Start.GetHashCode();
                result = (result * 397) ^ End.GetHashCode();
                result = (result * 397) ^ IsHint.GetHashCode();
                return result;
            }
        }
    }
}
