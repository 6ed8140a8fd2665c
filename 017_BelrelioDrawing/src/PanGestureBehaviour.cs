/*
 * Pans the view by each gesture's translation delta, wrapped between StartViewManipulation and
 * EndViewManipulation calls on the view model.
 */
namespace Belrelio.Drawing
{
    /// <summary>
    /// Behavior for the pan gesture
    /// </summary>
    public class PanGestureBehaviour : GestureBehaviour
    {
        public PanGestureBehaviour(Tool tool)
            : base(tool)
        {
        }

        public override void StartGesture(GestureType type)
        {
            this.ViewModel.StartViewManipulation(false);
        }

        public override void GestureDelta(GestureData data)
        {
            this.ViewModel.PanView(data.TranslationDelta);
        }

        public override void EndGesture()
        {
            this.ViewModel.EndViewManipulation();
        }
    }
}
