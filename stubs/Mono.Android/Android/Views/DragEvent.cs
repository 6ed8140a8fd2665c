// Stand-in for Android's android.view.DragEvent (Mono.Android's Android.Views.DragEvent): called members only.
// View.StartDrag and View.DropCurrentDrag make them.
using Android.Content;

namespace Android.Views
{
    public class DragEvent : Java.Lang.Object
    {
        readonly float x, y;

        /// <summary>
        /// Android's DragEvent has no public constructor, since the system makes drag events; this
        /// stub lets View build them directly.
        /// </summary>
        public DragEvent(DragAction action, float x, float y, ClipDescription clipDescription, ClipData clipData, Java.Lang.Object localState)
        {
            Action = action;
            this.x = x;
            this.y = y;
            ClipDescription = clipDescription;
            ClipData = clipData;
            LocalState = localState;
        }

        public DragAction Action { get; private set; }
        public ClipDescription ClipDescription { get; private set; }
        public ClipData ClipData { get; private set; }
        public Java.Lang.Object LocalState { get; private set; }
        public bool Result { get; internal set; }

        public float GetX() { return x; }
        public float GetY() { return y; }

        internal DragEvent Offset(float dx, float dy)
        {
            return new DragEvent(Action, x + dx, y + dy, ClipDescription, ClipData, LocalState) { Result = Result };
        }
    }
}
