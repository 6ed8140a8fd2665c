// Stand-in for Android's android.animation.Animator (Mono.Android's Android.Animation.Animator): called members
// only (its listener interface and listener list).
using System.Collections.Generic;

namespace Android.Animation
{
    public abstract class Animator : Java.Lang.Object
    {
        readonly List<IAnimatorListener> listeners = new List<IAnimatorListener>();

        public void AddListener(IAnimatorListener listener)
        {
            listeners.Add(listener);
        }

        public void RemoveListener(IAnimatorListener listener)
        {
            listeners.Remove(listener);
        }

        public interface IAnimatorListener
        {
            void OnAnimationCancel(Animator animation);
            void OnAnimationEnd(Animator animation);
            void OnAnimationRepeat(Animator animation);
            void OnAnimationStart(Animator animation);
        }
    }
}
