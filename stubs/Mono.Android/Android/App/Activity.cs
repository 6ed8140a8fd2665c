// Stand-in for Android's android.app.Activity (Mono.Android's Android.App.Activity): called members only.
// Device creates an activity when an intent names it and runs its lifecycle; the content view is what SetContentView
// gives (a layout goes through the LayoutInflater), and FindViewById searches it.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.App
{
    public class Activity : ContextWrapper
    {
        internal enum State { New, Created, Started, Resumed, Paused, Stopped, Destroyed }

        View contentView;
        LayoutInflater layoutInflater;
        readonly ActionBar actionBar = new ActionBar();

        public Activity()
        {
        }

        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        internal State LifecycleState { get; set; }
        internal Activity Caller { get; set; }
        internal int RequestCode { get; set; } = -1;
        internal bool WindowAttached { get; set; }
        internal Result ResultCode { get; private set; } = Result.Canceled;
        internal Intent ResultData { get; private set; }

        public Intent Intent { get; set; }

        public string Title { get; set; }

        public ActionBar ActionBar { get { return actionBar; } }

        public bool IsFinishing { get; internal set; }

        public bool IsDestroyed { get { return LifecycleState == State.Destroyed; } }

        public virtual LayoutInflater LayoutInflater
        {
            get { return layoutInflater ?? (layoutInflater = LayoutInflater.From(this)); }
        }

        /// <summary>
        /// The view that SetContentView gave (null before).
        /// </summary>
        public View ContentView { get { return contentView; } }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }

        public virtual void OnAttachedToWindow() { }
        public virtual void OnDetachedFromWindow() { }

        /// <summary>
        /// Back finishes the activity unless a subclass does otherwise.
        /// </summary>
        public virtual void OnBackPressed()
        {
            Finish();
        }

        /// <summary>
        /// The inflater asks the activity first for each element of a layout; null lets the
        /// inflater make the view itself.
        /// </summary>
        public virtual View OnCreateView(View parent, string name, Context context, IAttributeSet attrs)
        {
            return null;
        }

        public virtual void SetContentView(View view)
        {
            contentView = view;
        }

        public View FindViewById(int id)
        {
            return contentView == null ? null : contentView.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return FindViewById(id) as T;
        }

        public override void StartActivity(Intent intent)
        {
            Device.StartActivity(intent, this, -1);
        }

        public virtual void StartActivityForResult(Intent intent, int requestCode)
        {
            Device.StartActivity(intent, this, requestCode);
        }

        public void StartActivityForResult(Type activityType, int requestCode)
        {
            StartActivityForResult(new Intent(this, activityType), requestCode);
        }

        public void SetResult([GeneratedEnum] Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        /// <summary>
        /// Marks the activity finishing; the main queue then pauses, stops and destroys it and hands
        /// its result to the activity that started it for a result.
        /// </summary>
        public virtual void Finish()
        {
            if (IsFinishing || IsDestroyed)
                return;
            IsFinishing = true;
            Device.Finish(this);
        }

        // Lifecycle entry points for Device (the activity manager's part).
        internal void PerformCreate(Bundle state) { OnCreate(state); LifecycleState = State.Created; }
        internal void PerformStart() { OnStart(); LifecycleState = State.Started; }
        internal void PerformRestart() { OnRestart(); }
        internal void PerformRestoreInstanceState(Bundle state) { OnRestoreInstanceState(state); }
        internal void PerformResume() { OnResume(); LifecycleState = State.Resumed; }
        internal void PerformPause() { OnPause(); LifecycleState = State.Paused; }
        internal void PerformStop() { OnStop(); LifecycleState = State.Stopped; }
        internal void PerformDestroy() { OnDestroy(); LifecycleState = State.Destroyed; }
        internal void PerformSaveInstanceState(Bundle outState) { OnSaveInstanceState(outState); }
        internal void PerformNewIntent(Intent intent) { OnNewIntent(intent); }
        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) { OnActivityResult(requestCode, resultCode, data); }
    }
}
