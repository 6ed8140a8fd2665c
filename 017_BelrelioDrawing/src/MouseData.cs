namespace Belrelio.Drawing
{
    /// <summary>
    /// Data of mouse input.
    /// </summary>
    public class MouseData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MouseData"/> class.
        /// </summary>
        /// <param name="position">Position of mouse.</param>
        /// <param name="shift">Shift key status.</param>
        /// <param name="alt">Alt key status.</param>
        /// <param name="ctrl">Ctrl key status.</param>
        /// <param name="pointerType">Pointer type.</param>
        /// <param name="isEraser">True if eraser is active.</param>
        /// <param name="wheelDelta">Wheel data.</param>
        /// <param name="wheelDeltaX">Wheel data on horizontal axis.</param>
        public MouseData(Vector2D position, bool shift, bool alt, bool ctrl, MousePointerType pointerType,
            bool isEraser, double wheelDelta, double wheelDeltaX = 0)
        {
            // All values are get-only and fixed at construction. WheelDeltaX defaults to 0 for
            // input that has no horizontal wheel.
            this.Position = position;
            this.ShiftPressed = shift;
            this.AltPressed = alt;
            this.CtrlPressed = ctrl;
            this.WheelDelta = wheelDelta;
            this.WheelDeltaX = wheelDeltaX;
            this.IsEraser = isEraser;
            this.PointerType = pointerType;
        }

        /// <summary>
        /// Mouse input at a position with no modifier keys, eraser or wheel; hosts send it when the
        /// pointer is lost.
        /// </summary>
        /// <param name="position">Position of mouse.</param>
        public MouseData(Vector2D position)
            : this(position, false, false, false, MousePointerType.Mouse, false, 0)
        {
        }

        /// <summary>
        /// Gets position of mouse pointer.
        /// </summary>
        public Vector2D Position
        {
            get;
        }

        /// <summary>
        /// Gets if shift modifier pressed.
        /// </summary>
        public bool ShiftPressed
        {
            get;
        }

        /// <summary>
        /// Gets if alt modifier pressed.
        /// </summary>
        public bool AltPressed
        {
            get;
        }

        /// <summary>
        /// Gets if ctrl modifier pressed.
        /// </summary>
        public bool CtrlPressed
        {
            get;
        }

        /// <summary>
        /// Gets wheel data.
        /// </summary>
        public double WheelDelta
        {
            get;
        }

        /// <summary>
        /// Gets wheel data on horizontal axis.
        /// </summary>
        public double WheelDeltaX
        {
            get;
        }

        /// <summary>
        /// Gets type of pointer tool.
        /// </summary>
        public MousePointerType PointerType
        {
            // Reported alongside IsEraser, which is passed separately, so the two values are
            // independent of each other.
            get;
        }

        /// <summary>
        /// Gets if eraser is active.
        /// </summary>
        public bool IsEraser
        {
            get;
        }
    }
}
