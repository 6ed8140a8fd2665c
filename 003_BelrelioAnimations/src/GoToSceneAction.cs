/*
 * Stored action that holds a RelativeScene choice, which defaults to Next, and a specific Scene.
 * The Scene is marked for reference storage.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.GoToSceneAction")]
    public class GoToSceneAction : ElementAction
    {
        /// <summary>
        /// The field initializer is what actually sets Next. The DefaultValue attribute only
        /// describes it, so the two must be kept in sync by hand.
        /// </summary>
        RelativeScene relativeScene = RelativeScene.Next;
        Scene scene;

        [StoredProperty]
        [System.ComponentModel.DefaultValue(RelativeScene.Next)]
        public RelativeScene RelativeScene
        {
            get { return relativeScene; }
            set { this.SetProperty(ref this.relativeScene, value, InvalidateMode.None, nameof(RelativeScene)); }
        }

        /// <summary>
        /// Unlike RelativeScene, Scene is stored with PropertyStoreMode.Reference. It starts as
        /// null.
        /// </summary>
        [StoredProperty(StoreMode = PropertyStoreMode.Reference)]
        public Scene Scene
        {
            get { return scene; }
            set { this.SetProperty(ref this.scene, value, InvalidateMode.None, nameof(Scene)); }
        }

        public override string DisplayName => "Go to scene";

        public override void Visit(IElementActionVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
