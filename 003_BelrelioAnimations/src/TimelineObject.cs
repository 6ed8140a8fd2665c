/*
 * Shared empty base that places timelines and key frames under CoreObject.
 */
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    public abstract class TimelineObject : CoreObject
    {

    }
}
