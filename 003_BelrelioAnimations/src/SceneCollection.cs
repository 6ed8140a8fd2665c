/*
 * Collection of scenes, bound to an owning core object through its base class.
 */
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    public class SceneCollection : OwnedCoreCollection<Scene>
    {
        public SceneCollection(CoreObject owner)
            : base(owner)
        {
        }
    }
}
