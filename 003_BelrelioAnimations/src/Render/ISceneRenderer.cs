/*
 * Produces the tweens for one element property between a key frame and the key frame before it.
 */
using System.Collections.Generic;

namespace Belrelio.Animations.Render
{
    public interface ISceneRenderer
    {
        IList<Tween> RenderTweens(ScriptContext context, object element, string propertyName, KeyFrame keyFrame, KeyFrame previousKeyFrame);
    }
}
