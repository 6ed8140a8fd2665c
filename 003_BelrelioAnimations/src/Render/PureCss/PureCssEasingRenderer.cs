/*
 * Declares an empty internal class with no members.
 */
namespace Belrelio.Animations.Render.PureCss
{
    class PureCssEasingRenderer
    {
    }
}
