/*
 * A key frame holding a fill pattern. It is blended from the previous fill key frame's pattern by
 * AnimationFillUtilities.TransitionalFill, at the eased fraction of time between the two frames.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.FillKeyFrame")]
    public class FillKeyFrame : ValueKeyFrame
    {
        private FillPattern value;

        [StoredProperty]
        public FillPattern Value
        {
            get
            {
                return value;
            }

            set
            {
                SetSealableProperty(ref this.value, value);
            }
        }

        public override object CalculateValue(KeyFrame previous, int time)
        {
            FillKeyFrame previousKeyFrame = previous as FillKeyFrame;

            var easing = Easing ?? Easing.Linear;
            // With no previous fill frame, or once the time reaches this frame, the stored pattern
            // is returned as is and no blending takes place.
            if (previousKeyFrame == null || time >= Time)
            {
                return Value;
            }

            // For example, a previous frame at 0, this frame at 200 and time 50 with linear easing
            // pass a portion of 0.25 to the blend.
            double portion = (double)(time - previousKeyFrame.Time) / (Time - previousKeyFrame.Time);
            portion = easing.Calculate(portion);
            return AnimationFillUtilities.TransitionalFill(previousKeyFrame.Value, Value, portion);
        }

        public override object FrameValue => Value;

        public override void Accept(IKeyFrameVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override KeyFrame Clone()
        {
            return new FillKeyFrame
            {
                Time = Time,
                Easing = Easing,
                Value = Value
            };
        }
    }
}
