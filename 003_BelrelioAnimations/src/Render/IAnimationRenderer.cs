/*
 * Contract for writing timeline and action script into a ScriptContext; GSAPAnimationRenderer
 * implements it.
 */
namespace Belrelio.Animations.Render
{
    public interface IAnimationRenderer
    {
        void RenderTimeline(ScriptContext context, SceneTimeline timeline, ISceneRenderer sceneRenderer, string updateScript);

        void RenderAction(ScriptContext context, ElementAction action);
    }
}
