/*
 * Stored root object that owns a collection of scenes, created once in its constructor.
 */
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.Document")]
    public class Document : CoreObject
    {
        SceneCollection scenes;

        public Document()
        {
            scenes = new SceneCollection(this);
        }

        [StoredProperty()]
        public SceneCollection Scenes => scenes;
    }
}
