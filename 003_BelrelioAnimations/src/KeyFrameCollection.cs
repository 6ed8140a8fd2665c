/*
 * A collection of key frames tied to the object that owns them.
 */
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    public class KeyFrameCollection : OwnedCoreCollection<KeyFrame>
    {
        public KeyFrameCollection(CoreObject owner) : base(owner)
        {
        }
    }
}
