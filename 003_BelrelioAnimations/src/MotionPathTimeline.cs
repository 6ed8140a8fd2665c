/*
 * A key frame timeline for motion paths that dispatches to its own visitor overload and shows a
 * fixed label.
 */
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.MotionPathTimeline")]
    public sealed class MotionPathTimeline : KeyFrameTimeline
    {
        public override void Accept(ITimelineVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override string DisplayName => "Motion Path";
    }
}
