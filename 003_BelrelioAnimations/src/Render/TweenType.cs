/*
 * Lists tween kinds; the GSAP renderer writes set calls for Set and WaitAndSet and to calls for
 * Transition.
 */
namespace Belrelio.Animations.Render
{
    public enum TweenType
    {
        Set = 0,
        WaitAndSet = 1,
        Transition = 2,
    }
}
