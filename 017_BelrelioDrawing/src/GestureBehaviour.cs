/*
 * Base for touch gesture handlers bound to a tool. ViewModel reads through to the tool's view
 * model, and subclasses receive a start call, a series of delta calls and an end call.
 */
namespace Belrelio.Drawing
{
    /// <summary>
    /// Behavior for touch gestures
    /// </summary>
    public abstract class GestureBehaviour
    {
        public GestureBehaviour(Tool tool)
        {
            this.Tool = tool;
        }

        public Tool Tool { get; private set; }

        public DrawingViewModel ViewModel
        {
            get
            {
                return this.Tool.ViewModel;
            }
        }

        public abstract void StartGesture(GestureType gestureType);

        public abstract void GestureDelta(GestureData data);

        public abstract void EndGesture();
    }
}
