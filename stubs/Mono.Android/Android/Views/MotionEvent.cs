// Stand-in for Android's android.view.MotionEvent (Mono.Android's Android.Views.MotionEvent): called members only.
// A test or the host makes one with Obtain (one pointer) or the pointer-array constructor and hands it to a view's
// DispatchTouchEvent.
namespace Android.Views
{
    public sealed class MotionEvent : Java.Lang.Object
    {
        float[] xs, ys;
        MotionEventToolType toolType;

        /// <summary>A touch of several pointers (x and y in the receiving view's coordinates).</summary>
        public MotionEvent(MotionEventActions action, float[] xs, float[] ys, MotionEventToolType toolType = MotionEventToolType.Finger)
        {
            Action = action;
            this.xs = (float[])xs.Clone();
            this.ys = (float[])ys.Clone();
            this.toolType = toolType;
        }

        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, MetaKeyStates metaState)
        {
            return new MotionEvent(action, new[] { x }, new[] { y });
        }

        public static MotionEvent Obtain(MotionEvent other)
        {
            return new MotionEvent(other.Action, other.xs, other.ys, other.toolType);
        }

        public MotionEventActions Action { get; set; }

        public MotionEventActions ActionMasked
        {
            get { return Action & MotionEventActions.Mask; }
        }

        public int PointerCount { get { return xs.Length; } }

        public float GetX() { return xs[0]; }
        public float GetY() { return ys[0]; }
        public float GetX(int pointerIndex) { return xs[pointerIndex]; }
        public float GetY(int pointerIndex) { return ys[pointerIndex]; }
        public MotionEventToolType GetToolType(int pointerIndex) { return toolType; }

        public void OffsetLocation(float deltaX, float deltaY)
        {
            for (int i = 0; i < xs.Length; i++)
            {
                xs[i] += deltaX;
                ys[i] += deltaY;
            }
        }
    }
}
