/*
 * Turns property changes into keyframes on the animation timeline, or passes them to ordinary
 * change tracking. Nothing happens unless tracking is active. Changes on timeline objects, on
 * non-animatable properties, or where no timeline is returned go to the base tracker. Other
 * changes are written as keyframes at the AnimationService's current time, so AnimationService
 * must be assigned before tracking starts.
 */
using Belrelio.Drawing;
using Belrelio;

namespace Belrelio.Animations
{
    public class AnimationChangeTracker : ChangeTracker
    {
        public AnimationService AnimationService { get; set; }

        public override void NotifyPropertyChanged(object target, string propertyName, object newValue, object oldValue)
        {
            if (IsTrackingActive)
            {
                if (target is TimelineObject)
                {
                    base.NotifyPropertyChanged(target, propertyName, newValue, oldValue);
                    return;
                }

                PropertyTimeline timeline = null;
                AnimatablePropertyInfo pinfo = AnimatablePropertyInfo.GetProperty(target.GetType(), propertyName);

                if (pinfo.IsAnimatable)
                {
                    // The last argument is true only in record mode at a time other than zero.
                    timeline = AnimationUtilities.GetPropertyTimeline(AnimationService.Timeline, target, propertyName, AnimationService.IsRecordMode && AnimationService.Time != 0);
                }

                if (timeline != null)
                {

                    // The first change on an empty timeline is also tracked normally. It seeds two
                    // keys. For example, at time 2 it adds (0, old value) and (2, new value).
                    if (timeline.KeyFrames.Count == 0)
                    {
                        base.NotifyPropertyChanged(target, propertyName, newValue, oldValue);

                        timeline.KeyFrames.Add(pinfo.CreateKeyframe(0, oldValue));

                        timeline.KeyFrames.Add(pinfo.CreateKeyframe(AnimationService.Time, newValue));
                    }
                    else
                    {
                        int keyIndex = AnimationUtilities.FindKeyFrameIndex(timeline, AnimationService.Time);

                        // A key already at the current time has its value overwritten instead of
                        // getting a duplicate.
                        if (timeline.KeyFrames[keyIndex].Time == AnimationService.Time)
                        {
                            pinfo.SetValue(timeline.KeyFrames[keyIndex], newValue);
                        }
                        else if (timeline.KeyFrames[keyIndex].Time < AnimationService.Time)
                        {
                            timeline.KeyFrames.Add(pinfo.CreateKeyframe(AnimationService.Time, newValue));
                        }
                        else
                        {
                            timeline.KeyFrames.Insert(keyIndex, pinfo.CreateKeyframe(AnimationService.Time, newValue));
                        }
                    }
                }
                else
                {
                    base.NotifyPropertyChanged(target, propertyName, newValue, oldValue);
                }

            }
        }
    }
}
