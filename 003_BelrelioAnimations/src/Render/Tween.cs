/*
 * Describes one animated step for script output and computes its timing from a keyframe and its
 * predecessor. CreateTween sets only Time, Duration, TweenType and Easing, leaving selector,
 * property, value and source fields unset.
 */
using System;

namespace Belrelio.Animations.Render
{
    public class Tween
    {
        public int Time { get; set; } // millis
        public int Duration { get; set; } // millis

        public object SourceElement { get; set; }

        public string SourceProperty { get; set; } 

        public string JsProperty { get; set; } // animated property name, like "points" or "offset_x"

        public string Selector { get; set; } // js selector(s) for animated object

        public Easing Easing { get; set; }

        public string Value { get; set; } // valid js value

        public TweenType TweenType { get; set; }

        public string JsAction { get; set; } // advanced action like "path_morph", "path_rotate_tangential"

        public static Tween CreateTween(KeyFrame keyFrame, KeyFrame previousKeyFrame)
        {
            var result = new Tween();

            if(previousKeyFrame == null)
            {
                // First keyframe: the tween starts at 0 and lasts until the keyframe's time. At
                // time 0 the value is set at once; otherwise it is held and then set. Example: a
                // first keyframe at 500 gives Time 0, Duration 500, WaitAndSet.
                result.Duration = keyFrame.Time;
                result.Time = 0;
                if (result.Duration == 0)
                {
                    result.TweenType = TweenType.Set;
                } else
                {
                    result.TweenType = TweenType.WaitAndSet;
                }
                return result;
            }

            var easing = (keyFrame as ValueKeyFrame)?.Easing;

            // object.Equals compares the two values through their own Equals override and treats
            // two nulls as equal.
            bool hasDifferentProperyValue = !object.Equals(keyFrame.FrameValue, previousKeyFrame.FrameValue);

            // Example: keyframes at 500 and 1200 give Time 500, Duration 700.
            result.Duration = keyFrame.Time - previousKeyFrame.Time;
            result.Time = previousKeyFrame.Time;

            // A transition needs a changed value and a non-discrete easing. An equal value, a
            // missing easing or a keyframe that is not a ValueKeyFrame all fall back to WaitAndSet
            // with no easing.
            if(hasDifferentProperyValue && easing != null && easing is DiscreteEasing == false)
            {
                result.TweenType = TweenType.Transition;
                result.Easing = easing;
            } else
            {
                result.TweenType = TweenType.WaitAndSet;
            }

            return result;
        }
    }
}
