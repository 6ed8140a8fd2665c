/*
 * Base for a key frame placed at an integer time. It computes its value at a given time from the
 * frame before it and accepts key frame visitors.
 */
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    public abstract class KeyFrame : TimelineObject
    {
        private int time;

        public abstract object FrameValue { get; }

        [StoredProperty]
        public int Time
        {
            get
            {
                return time;
            }

            set
            {
                SetProperty(ref time, value);
            }
        }

        public abstract object CalculateValue(KeyFrame previous, int time);
        public abstract void Accept(IKeyFrameVisitor visitor);

        public abstract KeyFrame Clone();
    }
}
