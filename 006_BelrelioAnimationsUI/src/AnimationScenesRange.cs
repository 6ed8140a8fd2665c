/*
 * Two-member enum with implicit values: AllScenes is 0 and CurrentScene is 1.
 */
namespace Belrelio.Animations.UI
{
    public enum AnimationScenesRange
    {
        AllScenes,
        CurrentScene,
    }
}
