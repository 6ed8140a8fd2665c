/*
 * Visitor over six timeline kinds: scene, element, property, stroke-draw, motion-path and sequence
 * timelines.
 */
namespace Belrelio.Animations
{
    public interface ITimelineVisitor
    {
        void Visit(SceneTimeline timeline);

        void Visit(ElementTimeline timeline);

        void Visit(PropertyTimeline timeline);

        void Visit(StrokeDrawTimeline strokeDrawTimeline);

        void Visit(MotionPathTimeline motionPathTimeline);

        void Visit(SequenceTimeline sequenceTimeline);
    }
}
