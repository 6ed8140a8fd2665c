/*
 * Base contract for timelines: visitor dispatch, a start and end time, an emptiness check and a
 * display label.
 */
namespace Belrelio.Animations
{
    public abstract class Timeline : TimelineObject
    {
        public abstract void Accept(ITimelineVisitor visitor);

        public abstract int GetStartTime();
        public abstract int GetEndTime();
        public abstract bool IsEmpty();

        public abstract string DisplayName { get; }
    }
}
