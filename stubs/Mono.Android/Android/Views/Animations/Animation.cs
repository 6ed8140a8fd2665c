// Stand-in for Android's android.view.animation.Animation and TranslateAnimation (Mono.Android's
// Android.Views.Animations): called members only. There is no frame clock: View.StartAnimation runs an animation
// to its end at once and raises AnimationEnd.
using System;

namespace Android.Views.Animations
{
    public abstract class Animation : Java.Lang.Object
    {
        public long Duration { get; set; }

        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        internal void Run()
        {
            AnimationEnd?.Invoke(this, new AnimationEndEventArgs());
        }

        public class AnimationEndEventArgs : EventArgs
        {
        }
    }

    public class TranslateAnimation : Animation
    {
        public TranslateAnimation(Dimension fromXType, float fromXValue, Dimension toXType, float toXValue,
            Dimension fromYType, float fromYValue, Dimension toYType, float toYValue)
        {
        }
    }

    public enum Dimension
    {
        RelativeToSelf = 1
    }
}
