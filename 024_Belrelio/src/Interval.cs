/*
 * Models a closed range of doubles. The constructor orders the endpoints, so Start never exceeds
 * End for non-NaN input. Overlap, containment, distance and the Beetween span are all built on the
 * inclusive single-point Includes test.
 */
using System;

namespace Belrelio
{
    ///<summary>Represents a range of real numbers.</summary>
    public struct Interval
    {
        /// <summary>
        /// Swaps the arguments when needed, so new Interval(5, 2) gives Start 2 and End 5.
        /// </summary>
        public Interval(double point1, double point2)
        {
            if (point1 <= point2)
            {
                Start = point1;
                End = point2;
            }
            else
            {
                Start = point2;
                End = point1;
            }
        }

        public double Start { get; }
        public double End { get; }
        public double Center => (Start + End) / 2;

        /// <summary>
        /// Endpoints are inclusive, so touching intervals such as [0,1] and [1,2] count as
        /// overlapping. Testing both directions also catches one interval lying wholly inside the
        /// other.
        /// </summary>
        public bool Overlap(Interval interval)
        {
            return Includes(interval.Start) || Includes(interval.End) ||
                   interval.Includes(Start) || interval.Includes(End);
        }

        public bool Includes(double point)
        {
            return point >= Start && point <= End;
        }

        public bool Includes(Interval interval)
        {
            return Includes(interval.Start) && Includes(interval.End);
        }

        /// <summary>
        /// For disjoint intervals this returns the gap length. For [0,1] and [3,4], interval.Start
        /// 3 is not below Start 0, so the result is 3 - 1 = 2.
        /// </summary>
        public double DistanceTo(Interval interval)
        {
            if (Overlap(interval))
                return 0;
            if (interval.Start < Start)
                return Start - interval.End;
            else
                return interval.Start - End;
        }

        /// <summary>
        /// Disjoint intervals give the gap between them: [0,1] and [3,4] give Min(1,4)=1 and
        /// Max(0,3)=3, so [1,3]. Overlapping intervals give the intersection: [0,5] and [2,8] give
        /// [2,5].
        /// </summary>
        public Interval Beetween(Interval interval)
        {
            double point1 = Math.Min(End, interval.End);
            double point2 = Math.Max(Start, interval.Start);
            return new Interval(Math.Min(point1, point2), Math.Max(point1, point2));
        }

        /// <summary>
        /// Any positive sign selects End, while zero and negative values select Start.
        /// </summary>
        public double Edge(int sign)
        {
            if (sign > 0)
                return End;
            else
                return Start;
        }

        /// <summary>
        /// A negative value shrinks the range. Shrinking past the center makes the constructor swap
        /// the endpoints, so [0,2] inflated by -3 becomes [-1,3].
        /// </summary>
        public Interval Inflate(double value)
        {
            return new Interval(Start - value, End + value);
        }
    }
}
