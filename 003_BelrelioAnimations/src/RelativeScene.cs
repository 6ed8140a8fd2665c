/*
 * Picks a target scene as the first, next, previous or a specific one.
 */
namespace Belrelio.Animations
{
    public enum RelativeScene
    {
        First = 0,
        Next = 1,
        Previous = 2,
        Specific = 3,
    }
}
