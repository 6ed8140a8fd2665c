// Stand-in for the device side that Android itself runs and no app calls: the activity manager (the back stack,
// starting and finishing activities, handing results back), the main thread's queue, the dialogs on screen and the
// storage root. The host example and the tests drive the app through this class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    public static class Device
    {
        static readonly List<Activity> stack = new List<Activity>();
        static readonly List<Dialog> dialogs = new List<Dialog>();
        static readonly List<OutsideIntent> outside = new List<OutsideIntent>();
        static string storageRoot;
        static string packageName;

        /// <summary>
        /// The folder that holds the device's storage: "sdcard" (the shared storage) and "data/&lt;package&gt;"
        /// (the app's files and preferences). Defaults to $ANDROID_STORAGE_ROOT, else a folder in the temp folder.
        /// </summary>
        public static string StorageRoot
        {
            get
            {
                if (storageRoot == null)
                {
                    storageRoot = System.Environment.GetEnvironmentVariable("ANDROID_STORAGE_ROOT");
                    if (string.IsNullOrEmpty(storageRoot))
                        storageRoot = Path.Combine(Path.GetTempPath(), "android-storage");
                }
                return storageRoot;
            }
            set { storageRoot = value; }
        }

        /// <summary>
        /// The app's package name: by default the name of the assembly of the application type.
        /// </summary>
        public static string PackageName
        {
            get { return packageName ?? "app"; }
            set { packageName = value; }
        }

        /// <summary>
        /// The activity on top of the back stack (null when none).
        /// </summary>
        public static Activity CurrentActivity { get { return stack.LastOrDefault(); } }

        /// <summary>
        /// The dialogs being shown, oldest first.
        /// </summary>
        public static IReadOnlyList<Dialog> Dialogs { get { return dialogs.ToList(); } }

        /// <summary>
        /// The dialog shown last (null when none).
        /// </summary>
        public static Dialog CurrentDialog { get { return dialogs.LastOrDefault(); } }

        /// <summary>
        /// Intents that no activity of the app handles (a browser, the camera, a gallery, a chooser), in the
        /// order they were sent.
        /// </summary>
        public static IReadOnlyList<Intent> OutsideIntents { get { return outside.Select(o => o.Intent).ToList(); } }

        /// <summary>
        /// Sets up a fresh device for this thread (it becomes the main thread), creates the application of type
        /// appType through its (IntPtr, JniHandleOwnership) or parameterless constructor, and runs its OnCreate.
        /// </summary>
        public static Application CreateApplication(Type appType)
        {
            Reset();
            if (packageName == null)
                packageName = appType.Assembly.GetName().Name;
            var ctor = appType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null);
            var app = ctor != null
                ? (Application)ctor.Invoke(new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer })
                : (Application)Activator.CreateInstance(appType, true);
            Application.SetContext(app);
            app.OnCreate();
            return app;
        }

        /// <summary>
        /// Drops the activities, dialogs, queued work and pending outside intents, and makes the calling thread
        /// the main thread. The storage root and the package name stay.
        /// </summary>
        public static void Reset()
        {
            stack.Clear();
            dialogs.Clear();
            outside.Clear();
            Looper.MainLooper.Prepare();
            SharedPreferences.Forget();
        }

        /// <summary>
        /// Starts activityType as the launcher does (action MAIN, category LAUNCHER, or the given intent; with no
        /// activityType, the activity whose intent filter takes the intent), runs the main queue, and returns the
        /// activity then on top.
        /// </summary>
        public static Activity Launch(Type activityType, Intent intent = null)
        {
            intent = intent ?? new Intent(Intent.ActionMain).AddCategory(Intent.CategoryLauncher);
            if (activityType != null)
                intent.Component = new ComponentName(Application.Context, activityType);
            intent.AddFlags(ActivityFlags.NewTask);
            StartActivity(intent, null, -1);
            RunUiQueue();
            return CurrentActivity;
        }

        /// <summary>
        /// Runs the main thread's queued work (posts, RunOnUiThread from other threads, activity starts and
        /// finishes, await continuations) until nothing has fallen due for quietMillis. Call on the main thread.
        /// </summary>
        public static void RunUiQueue(int quietMillis = 150)
        {
            Looper.MainLooper.RunUntilIdle(quietMillis);
        }

        /// <summary>
        /// The back key: the top dialog gets it (a cancelable one is dismissed), else the top activity's
        /// OnBackPressed; then runs the queue.
        /// </summary>
        public static void PressBack()
        {
            var dialog = CurrentDialog;
            if (dialog != null)
                dialog.OnBackPressed();
            else if (CurrentActivity != null)
                CurrentActivity.OnBackPressed();
            RunUiQueue();
        }

        /// <summary>
        /// Answers the oldest outside intent still waiting for a result: the activity that sent it gets
        /// OnActivityResult with its request code, resultCode and data.
        /// </summary>
        public static void AnswerOutsideIntent(Result resultCode, Intent data)
        {
            var pending = outside.FirstOrDefault(o => o.RequestCode >= 0 && !o.Answered);
            if (pending == null)
                throw new InvalidOperationException("No outside intent waits for a result.");
            pending.Answered = true;
            Post(() =>
            {
                if (!pending.Caller.IsDestroyed)
                    pending.Caller.PerformActivityResult(pending.RequestCode, resultCode, data);
            });
            RunUiQueue();
        }

        /// <summary>
        /// Recreates the top activity as a configuration change does: its state is saved, it is destroyed, and a
        /// new instance of its type is created with the same intent and given the saved state.
        /// </summary>
        public static Activity Recreate()
        {
            var old = CurrentActivity;
            if (old == null)
                return null;
            var state = new Bundle();
            if (old.LifecycleState == Activity.State.Resumed)
                old.PerformPause();
            old.PerformSaveInstanceState(state);
            if (old.LifecycleState != Activity.State.Stopped)
                old.PerformStop();
            Destroy(old);
            int index = stack.IndexOf(old);
            var fresh = Create(old.GetType(), old.Intent, old.Caller, old.RequestCode);
            stack[index] = fresh;
            fresh.PerformCreate(state);
            fresh.PerformStart();
            fresh.PerformRestoreInstanceState(state);
            fresh.PerformResume();
            AttachWindow(fresh);
            RunUiQueue();
            return fresh;
        }

        internal static Java.IO.File AppFolder(string name)
        {
            return Java.IO.File.Folder(Path.Combine(StorageRoot, "data", PackageName, name));
        }

        internal static void Post(Action action)
        {
            Looper.MainLooper.Enqueue(action, 0);
        }

        internal static void StartActivity(Intent intent, Activity caller, int requestCode)
        {
            // Android starts the activity once the caller's current callback has returned.
            intent = new Intent(intent);
            Post(() => Launch(intent, caller, requestCode));
        }

        internal static void Finish(Activity activity)
        {
            Post(() => FinishNow(activity));
        }

        internal static void Shown(Dialog dialog)
        {
            dialogs.Remove(dialog);
            dialogs.Add(dialog);
        }

        internal static void Dismissed(Dialog dialog)
        {
            dialogs.Remove(dialog);
        }

        static Type Resolve(Intent intent)
        {
            if (intent.Component != null)
            {
                var type = intent.Component.Type;
                if (type == null || type.IsAbstract || !typeof(Activity).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
                    throw new ActivityNotFoundException("Unable to find explicit activity class " + (type == null ? "(none)" : type.FullName));
                return type;
            }
            // An implicit intent opens the app's own activity whose intent filter takes it; else it goes outside.
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.IsDynamic || asm.GetReferencedAssemblies().All(a => a.Name != "Mono.Android"))
                    continue;
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in types)
                    if (!t.IsAbstract && typeof(Activity).IsAssignableFrom(t)
                        && t.GetCustomAttributes<IntentFilterAttribute>(false).Any(f => Matches(f, intent)))
                        return t;
            }
            return null;
        }

        static bool Matches(IntentFilterAttribute filter, Intent intent)
        {
            if (intent.Action == null || !filter.Actions.Contains(intent.Action))
                return false;
            var categories = filter.Categories ?? new string[0];
            if (intent.Categories != null && intent.Categories.Any(c => !categories.Contains(c)))
                return false;
            var schemes = (filter.DataSchemes ?? new string[0]).Concat(filter.DataScheme == null ? new string[0] : new[] { filter.DataScheme }).ToList();
            if (schemes.Count > 0 && (intent.Data == null || !schemes.Contains(intent.Data.Scheme)))
                return false;
            if (filter.DataMimeType != null && intent.Type != null && !TypeMatches(filter.DataMimeType, intent.Type))
                return false;
            if (filter.DataMimeType != null && intent.Type == null && intent.Data == null)
                return false;
            if (filter.DataPathPatterns != null && intent.Data != null
                && !filter.DataPathPatterns.Any(p => Regex.IsMatch(intent.Data.Path ?? "", "^" + p + "$")))
                return false;
            return true;
        }

        /// <summary>
        /// A MIME type pattern such as "image/*" against a type; '*' on either side matches any part.
        /// </summary>
        static bool TypeMatches(string pattern, string type)
        {
            string[] p = pattern.Split('/'), t = type.Split('/');
            if (p.Length != 2 || t.Length != 2)
                return pattern == type;
            return (p[0] == "*" || t[0] == "*" || p[0] == t[0]) && (p[1] == "*" || t[1] == "*" || p[1] == t[1]);
        }

        static Activity Create(Type type, Intent intent, Activity caller, int requestCode)
        {
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            activity.Caller = caller;
            activity.RequestCode = requestCode;
            return activity;
        }

        static void Launch(Intent intent, Activity caller, int requestCode)
        {
            var type = Resolve(intent);
            if (type == null)
            {
                outside.Add(new OutsideIntent { Intent = intent, Caller = caller, RequestCode = requestCode });
                return;
            }
            var previous = CurrentActivity;
            // A start in a new task (a single-instance caller's starts always are) that equals the start of the app
            // task's root (its lowest activity but single-instance ones) brings that task to the front as it was; the
            // single-instance activities (tasks of their own) go behind it.
            var task = stack.Where(a => !a.IsFinishing && !SingleInstance(a.GetType())).ToList();
            if (task.Count > 0 && task[0].GetType() == type && task[0].Intent.Action == intent.Action
                && task[0].Intent.Data?.ToString() == intent.Data?.ToString()
                && ((intent.Flags & ActivityFlags.NewTask) != 0 || (caller != null && SingleInstance(caller.GetType()))))
            {
                Pause(previous);
                foreach (var single in stack.Where(a => SingleInstance(a.GetType())).ToList())
                {
                    stack.Remove(single);
                    stack.Insert(0, single);
                }
                var top = task[task.Count - 1];
                if (top.LifecycleState == Activity.State.Stopped)
                {
                    top.PerformRestart();
                    top.PerformStart();
                }
                if (top.LifecycleState != Activity.State.Resumed)
                    top.PerformResume();
                Leave(previous);
                return;
            }
            if (SingleInstance(type))
            {
                var existing = stack.LastOrDefault(a => a.GetType() == type && !a.IsFinishing);
                if (existing != null)
                {
                    // A single-instance activity that is already there takes the new intent.
                    if (existing != previous)
                    {
                        Pause(previous);
                        stack.Remove(existing);
                        stack.Add(existing);
                        existing.PerformNewIntent(intent);
                        existing.PerformRestart();
                        existing.PerformStart();
                        existing.PerformResume();
                        Leave(previous);
                    }
                    else
                    {
                        Pause(previous);
                        existing.PerformNewIntent(intent);
                        existing.PerformResume();
                    }
                    return;
                }
            }
            Pause(previous);
            var activity = Create(type, intent, caller, requestCode);
            stack.Add(activity);
            activity.PerformCreate(null);
            if (!activity.IsFinishing)
                activity.PerformStart();
            if (!activity.IsFinishing)
            {
                activity.PerformResume();
                AttachWindow(activity);
            }
            Leave(previous);
        }

        static bool SingleInstance(Type type)
        {
            var attribute = type.GetCustomAttribute<ActivityAttribute>(false);
            return attribute != null && attribute.LaunchMode == Android.Content.PM.LaunchMode.SingleInstance;
        }

        static void Pause(Activity activity)
        {
            if (activity != null && activity.LifecycleState == Activity.State.Resumed)
                activity.PerformPause();
        }

        /// <summary>
        /// The activity that was on top is now covered: its state is saved and it is stopped; one marked
        /// NoHistory is finished instead.
        /// </summary>
        static void Leave(Activity previous)
        {
            if (previous == null || previous == CurrentActivity || previous.IsDestroyed)
                return;
            var attribute = previous.GetType().GetCustomAttribute<ActivityAttribute>(false);
            if (attribute != null && attribute.NoHistory)
            {
                previous.IsFinishing = true;
                stack.Remove(previous);
                if (previous.LifecycleState == Activity.State.Started || previous.LifecycleState == Activity.State.Paused)
                    previous.PerformStop();
                Destroy(previous);
                return;
            }
            if (previous.LifecycleState == Activity.State.Paused || previous.LifecycleState == Activity.State.Started)
            {
                previous.PerformSaveInstanceState(new Bundle());
                previous.PerformStop();
            }
        }

        static void FinishNow(Activity activity)
        {
            if (activity.IsDestroyed)
                return;
            bool wasTop = activity == CurrentActivity;
            Pause(activity);
            stack.Remove(activity);
            if (wasTop)
            {
                var next = CurrentActivity;
                if (activity.Caller != null && activity.RequestCode >= 0 && !activity.Caller.IsDestroyed && !activity.Caller.IsFinishing)
                    activity.Caller.PerformActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
                if (next != null && !next.IsFinishing)
                {
                    if (next.LifecycleState == Activity.State.Stopped)
                    {
                        next.PerformRestart();
                        next.PerformStart();
                    }
                    if (next.LifecycleState != Activity.State.Resumed)
                        next.PerformResume();
                }
            }
            else if (activity.Caller != null && activity.RequestCode >= 0 && !activity.Caller.IsDestroyed && !activity.Caller.IsFinishing)
                activity.Caller.PerformActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
            if (activity.LifecycleState == Activity.State.Started || activity.LifecycleState == Activity.State.Paused)
                activity.PerformStop();
            Destroy(activity);
        }

        static void Destroy(Activity activity)
        {
            foreach (var d in dialogs.Where(d => d.Context == activity).ToList())
                d.Dismiss();
            activity.PerformDestroy();
            if (activity.WindowAttached)
            {
                activity.WindowAttached = false;
                activity.OnDetachedFromWindow();
            }
        }

        static void AttachWindow(Activity activity)
        {
            if (activity.WindowAttached)
                return;
            activity.WindowAttached = true;
            activity.OnAttachedToWindow();
        }

        sealed class OutsideIntent
        {
            public Intent Intent;
            public Activity Caller;
            public int RequestCode;
            public bool Answered;
        }
    }
}
