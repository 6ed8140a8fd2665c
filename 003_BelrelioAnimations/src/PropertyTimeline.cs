/*
 * A key frame timeline for one named property. It dispatches to its own visitor overload and
 * builds its label by passing the property name through StringHelper.AddSpacesToId.
 */
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.PropertyTimeline")]
    public class PropertyTimeline : KeyFrameTimeline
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

        public override string DisplayName => StringHelper.AddSpacesToId(PropertyName);
    }
}
