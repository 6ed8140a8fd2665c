/*
 * A collection of child timelines tied to the composite that owns them.
 */
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    public class TimelineCollection : OwnedCoreCollection<Timeline>
    {
        public TimelineCollection(CoreObject owner) : base(owner)
        {
        }
    }
}
