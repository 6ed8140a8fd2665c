/*
 * Holds the state of one mouse event: position, the Shift, Alt and Ctrl key states, and wheel
 * delta, all set once in the constructor.
 */
#region Using directives


#endregion

namespace Belrelio.Drawing
{
    public class MouseData
    {
        public MouseData(
            Vector2D position,
            bool shift,
            bool alt,
            bool ctrl,
            double wheelDelta)
        {
            this.Position = position;
            this.ShiftPressed = shift;
            this.AltPressed = alt;
            this.CtrlPressed = ctrl;
            this.WheelDelta = wheelDelta;
        }

        public Vector2D Position { get; private set; }
        public bool ShiftPressed { get; private set; }
        public bool AltPressed { get; private set; }
        public bool CtrlPressed { get; private set; }
        public double WheelDelta { get; private set; }
    }
}
