/*
 * A key frame timeline for a sequence over one named property. It dispatches to its own visitor
 * overload and is labelled "Sequence for " plus the property name passed through
 * StringHelper.AddSpacesToId.
 */
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.SequenceTimeline")]
    public sealed class SequenceTimeline : KeyFrameTimeline
    {
        private string propertyName;

        [StoredProperty]
        public string PropertyName
        {
            get
            {
                return propertyName;
            }
            set
            {
                SetProperty(ref propertyName, value);
            }
        }

        public override void Accept(ITimelineVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override string DisplayName => "Sequence for " + StringHelper.AddSpacesToId(PropertyName);
    }
}
