/*
 * A timeline driven by a list of key frames. Its span runs from the first frame's time to the last
 * frame's time, and its value at a given time comes from the matching frame.
 */
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    // class for key frame based timelines
    public abstract class KeyFrameTimeline : Timeline
    {
        public KeyFrameTimeline()
        {
            this.KeyFrames = new KeyFrameCollection(this);
        }

        [StoredProperty]
        public KeyFrameCollection KeyFrames { get; }

        public override int GetStartTime()
        {
            // This reads the first entry, so it is the earliest time only while the frames are
            // sorted, as the validator arranges. An empty list gives 0.
            if (KeyFrames.Count > 0)
            {
                return KeyFrames[0].Time;
            }

            return 0;
        }

        public override int GetEndTime()
        {
            if (KeyFrames.Count > 0)
            {
                return KeyFrames[KeyFrames.Count - 1].Time;
            }

            return 0;
        }

        public override bool IsEmpty()
        {
            return KeyFrames.Count == 0;
        }

        public object GetValue(int time)
        {
            int index = AnimationUtilities.FindKeyFrameIndex(this, time);
            KeyFrame keyFrame = KeyFrames[index];
            // The frame before the found one is passed as the starting point for interpolation, or
            // null at index 0. With null, the frames shown return their own value.
            KeyFrame previousKeyFrame = index > 0 ? KeyFrames[index - 1] : null;
            return keyFrame.CalculateValue(previousKeyFrame, time);
        }
    }
}
