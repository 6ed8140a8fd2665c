/*
 * A timeline made of child timelines; its time span and emptiness are worked out from the children
 * on each call, not stored.
 */
using System;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    public abstract class CompositeTimeline : Timeline
    {
        public CompositeTimeline()
        {
            this.Timelines = new TimelineCollection(this);
        }

        [StoredProperty]
        public TimelineCollection Timelines { get; }

        public override int GetStartTime()
        {
            // Because the search starts from int.MaxValue, a composite with no children reports
            // int.MaxValue as its start, while GetEndTime reports 0.
            int result = int.MaxValue;
            foreach (Timeline timeline in Timelines)
            {
                result = Math.Min(result, timeline.GetStartTime());
            }

            return result;
        }

        public override int GetEndTime()
        {
            int result = 0;
            foreach (Timeline timeline in Timelines)
            {
                result = Math.Max(result, timeline.GetEndTime());
            }

            return result;
        }

        /// <summary>
        /// Returns false at the first child that has content, so the composite is empty only when
        /// every child is empty or there are no children.
        /// </summary>
        public override bool IsEmpty()
        {
            foreach (Timeline timeline in Timelines)
            {
                if (!timeline.IsEmpty())
                {
                    return false;
                }
            }

            return true;
        }
    }
}
