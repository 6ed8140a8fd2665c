/*
 * A guide segment between two points. IsHint marks spacing hints that Snap leaves where they are.
 * Equality compares Start, End and IsHint by value, and the hash mixes the same three values with
 * the multiplier 397.
 */
using System;

namespace Belrelio.Drawing
{
	public class SnapSegment
	{
        public SnapSegment()
		{
        }
        public SnapSegment(Vector2D start, Vector2D end):this()
        {
            Start = start;
            End = end;
        }
        public Vector2D Start { get; set; }
        public Vector2D End { get; set; }

        public bool IsHint { get; set; }

        public SnapSegment Translate(Vector2D delta)
        {
            // The new segment's IsHint is false, whatever this segment's flag is.
            return new SnapSegment(Start + delta, End + delta);
        }

        public bool Equals(SnapSegment other)
        {
            if (other == null)
                return false;
            if (this == other)
                return true;
            return (other.Start.Equals(Start)) &&
                (other.End.Equals(End)) &&
                (other.IsHint.Equals(IsHint));
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (this == obj) 
                return true;
            // Exact type check, so an object of a derived type never equals a SnapSegment here.
            if (obj.GetType() != typeof(SnapSegment)) 
                return false;
            return Equals((SnapSegment)obj);
        }

        public override int GetHashCode()
        {
            return (((Start.GetHashCode()*397) ^ End.GetHashCode())*397) ^ IsHint.GetHashCode() ;
        }
	}
}
