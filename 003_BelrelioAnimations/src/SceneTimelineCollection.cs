/*
 * A collection of scene timelines tied to the object that owns them.
 */
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    public class SceneTimelineCollection : OwnedCoreCollection<SceneTimeline>
    {
        public SceneTimelineCollection(CoreObject owner) : base(owner)
        {
        }
    }
}
