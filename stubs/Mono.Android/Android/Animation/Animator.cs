// Stand-in for Android's android.animation.Animator (Mono.Android's Android.Animation.Animator): called members
// only (its listener interface, and removing a listener, which nothing here has added).
namespace Android.Animation
{
    public abstract class Animator : Java.Lang.Object
    {
        public void RemoveListener(IAnimatorListener listener)
        {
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
