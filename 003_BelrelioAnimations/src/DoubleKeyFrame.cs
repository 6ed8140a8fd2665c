/*
 * A key frame holding a number that is interpolated from the previous number key frame through
 * this frame's easing.
 */
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.DoubleKeyFrame")]
    public class DoubleKeyFrame : ValueKeyFrame
    {
        private double value;

        [StoredProperty]
        public double Value
        {
            get
            {
                return value;
            }

            set
            {
                SetProperty(ref this.value, value);
            }
        }

        public override object CalculateValue(KeyFrame previous, int time)
        {
            var lastFrame = previous as DoubleKeyFrame;
            var easing = Easing ?? Easing.Linear;

            // With no previous number frame, or once the time reaches this frame, the stored value
            // is returned as is. A null easing falls back to Linear.
            if (lastFrame == null || time >= Time)
            {
                return Value;
            }

            // Portion is how far the time has moved from the previous frame to this one. For
            // example, previous at 0 with 10, this at 100 with 30 and time 25 give 0.25, and
            // linear easing yields 10 + 20 * 0.25 = 15.
            double portion = (double)(time - lastFrame.Time) / (Time - lastFrame.Time);
            portion = easing.Calculate(portion);

            return lastFrame.Value + (Value - lastFrame.Value) * portion;
        }

        public override object FrameValue => Value;

        public override void Accept(IKeyFrameVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override KeyFrame Clone()
        {
            return new DoubleKeyFrame
            {
                Time = Time,
                Easing = Easing,
                Value = Value
            };
        }
    }
}
