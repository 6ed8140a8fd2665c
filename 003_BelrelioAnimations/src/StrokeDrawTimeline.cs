/*
 * A key frame timeline for stroke drawing that dispatches to its own visitor overload and shows a
 * fixed label.
 */
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.StrokeDrawTimeline")]
    public sealed class StrokeDrawTimeline : KeyFrameTimeline
    {
        public override void Accept(ITimelineVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override string DisplayName => "Stroke Draw";
    }
}
