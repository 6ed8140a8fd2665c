/*
 * Base for key frames that carry an easing, which starts as the shared Linear instance and is
 * stored with the frame.
 */
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    public abstract class ValueKeyFrame : KeyFrame
    {
        private Easing easing = Easing.Linear;

        [StoredProperty]
        public Easing Easing
        {
            get
            {
                return easing;
            }
            set
            {
                SetSealableProperty(ref easing, value);
            }
        }
    }
}
