/*
 * Default timeline visitor. Scene and element timelines go to VisitComposite, which visits each
 * child; every key frame timeline goes to VisitKeyFrames, which does nothing by default.
 * Subclasses override one hook to act on that kind of node.
 */
namespace Belrelio.Animations
{
    public abstract class TimelineVisitor : ITimelineVisitor
    {
        protected virtual void VisitComposite(CompositeTimeline timeline)
        {
            foreach (Timeline child in timeline.Timelines)
            {
                child.Accept(this);
            }
        }

        /// <summary>
        /// Left empty so a visitor that only overrides VisitComposite passes over key frame
        /// timelines.
        /// </summary>
        protected virtual void VisitKeyFrames(KeyFrameTimeline timeline)
        {
        }

        public virtual void Visit(SceneTimeline timeline)
        {
            VisitComposite(timeline);
        }

        public virtual void Visit(ElementTimeline timeline)
        {
            VisitComposite(timeline);
        }

        public virtual void Visit(PropertyTimeline timeline)
        {
            VisitKeyFrames(timeline);
        }

        public virtual void Visit(StrokeDrawTimeline timeline)
        {
            VisitKeyFrames(timeline);
        }

        public virtual void Visit(SequenceTimeline timeline)
        {
            VisitKeyFrames(timeline);
        }

        public virtual void Visit(MotionPathTimeline timeline)
        {
            VisitKeyFrames(timeline);
        }
    }
}
