// Stand-in for Android's android.view.ScaleGestureDetector (Mono.Android's Android.Views.ScaleGestureDetector):
// called members only. Two or more pointers make a pinch: the span is the mean distance of the pointers from
// their focus; the scale factor is the span over the span when the listener last consumed a step.
using System;
using Android.Content;

namespace Android.Views
{
    public class ScaleGestureDetector : Java.Lang.Object
    {
        readonly IOnScaleGestureListener listener;
        float lastConsumedSpan;

        public ScaleGestureDetector(Context context, IOnScaleGestureListener listener)
        {
            this.listener = listener;
        }

        public bool IsInProgress { get; private set; }
        public float FocusX { get; private set; }
        public float FocusY { get; private set; }
        public float CurrentSpan { get; private set; }

        public float ScaleFactor
        {
            get { return lastConsumedSpan > 0 ? CurrentSpan / lastConsumedSpan : 1f; }
        }

        public virtual bool OnTouchEvent(MotionEvent e)
        {
            MotionEventActions action = e.ActionMasked;
            bool ending = action == MotionEventActions.Up || action == MotionEventActions.Cancel || e.PointerCount < 2;
            if (ending)
            {
                if (IsInProgress)
                {
                    IsInProgress = false;
                    listener.OnScaleEnd(this);
                }
                return true;
            }
            float fx = 0, fy = 0;
            for (int i = 0; i < e.PointerCount; i++)
            {
                fx += e.GetX(i);
                fy += e.GetY(i);
            }
            fx /= e.PointerCount;
            fy /= e.PointerCount;
            float span = 0;
            for (int i = 0; i < e.PointerCount; i++)
                span += (float)Math.Sqrt((e.GetX(i) - fx) * (e.GetX(i) - fx) + (e.GetY(i) - fy) * (e.GetY(i) - fy));
            // Android instead doubles the mean X and Y deviations and takes their hypotenuse.
            span = span / e.PointerCount * 2;
            FocusX = fx;
            FocusY = fy;
            CurrentSpan = span;
            // Begins at once, with no minimum span or slop as Android needs.
            if (!IsInProgress)
            {
                lastConsumedSpan = span;
                IsInProgress = listener.OnScaleBegin(this);
            }
            else if (listener.OnScale(this))
            {
                lastConsumedSpan = span;
            }
            return true;
        }

        public interface IOnScaleGestureListener
        {
            bool OnScale(ScaleGestureDetector detector);
            bool OnScaleBegin(ScaleGestureDetector detector);
            void OnScaleEnd(ScaleGestureDetector detector);
        }
    }
}
