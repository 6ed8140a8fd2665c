namespace Belrelio.Animations
{
    /// <summary>
    /// One row of the timeline view: an element's timeline, or one of its key frame timelines.
    /// </summary>
    public class TimelineOutline
    {
        public TimelineOutline(Timeline timeline)
        {
            Timeline = timeline;
        }

        public Timeline Timeline { get; }
    }
}
