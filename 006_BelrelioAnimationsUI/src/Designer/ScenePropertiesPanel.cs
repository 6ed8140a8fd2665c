/*
 * Internal class with no members besides an empty public constructor.
 */
namespace Belrelio.Animations.UI.Designer
{
    class ScenePropertiesPanel
    {
        public ScenePropertiesPanel()
        {
            
        }
    }
}
