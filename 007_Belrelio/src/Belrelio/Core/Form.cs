/*
 * Forms are screen objects that outlive the Android activity showing them. Show starts an activity
 * of the app's activity type, that activity is attached through OnSetActivity, and its lifecycle,
 * result and instance-state callbacks are forwarded here. OnActivityCreate builds the shared base
 * layout, inserts the form's own layout and action bar content, restores members marked with
 * SaveStateAttribute and creates the registered controls. OnActivityDestroy undoes this and
 * detaches the activity so a recreated one can attach. Close runs a cancellable OnClosing/OnClosed
 * sequence and finishes the activity, and its closed flag then tells OnActivityDestroy to remove
 * the model. A counted progress dialog and ExecuteAsync helpers wrap long-running work.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.OS;
using Android.Views;
using Android.Widget;
using System.Reflection;
using System.Threading.Tasks;
using Android.Content;
using Android.Net;
using System.ComponentModel;
using Android.App;

namespace Belrelio.Core
{
    public abstract class Form : Observable, IDisposable
    {
        private string title = "";
        /// <summary>
        /// Lifecycle stage reached by the attached activity; only the OnActivity callbacks set it,
        /// and FormState reads it.
        /// </summary>
        private FormState formState;
        private bool actionBarVisible;
        private int themeId;
        private bool showBackButton;
        /// <summary>
        /// Created in OnActivityCreate and disposed and nulled in OnActivityDestroy, so
        /// SpecialProgressShow and SpecialProgressHide only work while an activity is alive.
        /// </summary>
        private Handler handler;
        /// <summary>
        /// Registering the same control twice has no effect because this is a set. The set outlives
        /// activity destruction, so a recreated activity creates the same controls again; only
        /// Dispose empties it.
        /// </summary>
        private HashSet<Control> controls = new HashSet<Control>();

        public Form()
        {
            formState = FormState.None;
        }

        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                // Equal values are skipped so PropertyChanged fires only on a real change; if no
                // activity is attached yet, OnActivityCreate copies the stored title later.
                if (title != value)
                {
                    title = value;
                    if (Activity != null)
                    {
                        Activity.Title = Title;
                    }
                    RaisePropertyChanged("Title");
                }
            }
        }

        /// <summary>
        /// Attached once by OnSetActivity and cleared in OnActivityDestroy, so it is null between
        /// activities; the Title setter and ShowProgress check for that, most lifecycle methods
        /// assume it is set.
        /// </summary>
        public ActivityBase Activity { get; private set; }

        /// <summary>
        /// The form whose activity started last and is not destroyed yet; once a child form closes, its parent.
        /// </summary>
        public static Form CurrentForm { get; protected set; }

        public FormState FormState
        {
            get { return formState; }
        }

        /// <summary>
        /// Subclasses return a layout resource for the form body; 0 means no body, and
        /// GetFormLayout then returns null.
        /// </summary>
        protected virtual int GetFormLayoutResourceId()
        {
            return 0;
        }

        /// <summary>
        /// Layout resource inflated into the action bar content frame; 0 leaves that frame empty.
        /// </summary>
        protected virtual int GetActionBarContentResourceId()
        {
            return 0;
        }

        public bool ActionBarVisible 
        {
            get { return actionBarVisible; }
            set
            {
                if (actionBarVisible != value)
                {
                    actionBarVisible = value;
                    RaisePropertyChanged("ActionBarVisible");
                }
            }
        }

        /// <summary>
        /// Raises no change notification; the theme is applied only in OnActivityCreate, so a new
        /// value affects the next activity created, not the current one.
        /// </summary>
        public int ThemeId
        {
            get { return themeId; }
            set
            {
                if (themeId != value)
                {
                    themeId = value;
                }
            }
        }

        /// <summary>
        /// Starts a fresh activity of the application's activity type, carrying only the given
        /// action string; OnActivityDestroy later reads that action back from
        /// Activity.Intent.Action when it removes the model.
        /// </summary>
        internal void Show(string action)
        {
            Intent intent = new Intent(
                action,
                null,
                Activity,
                BelrelioApplication.App.GetAppActivityType());

            Activity.StartActivity(intent);
        }

        /// <summary>
        /// Inflating with a null root means layout parameters declared on the layout's root element
        /// are not applied.
        /// </summary>
        protected virtual View GetFormLayout()
        {
            int resource = GetFormLayoutResourceId();
            if (resource != 0)
            {
                return Activity.LayoutInflater.Inflate(resource, null);
            }

            return null;
        }

        /// <summary>
        /// Each of these lookups queries the current activity on every access, so they throw when
        /// no activity is attached.
        /// </summary>
        FrameLayout formContent { get { return Activity.FindViewById<FrameLayout>(Resource.Id.FormContent); } }
        ProgressBar formProgressBar { get { return Activity.FindViewById<ProgressBar>(Resource.Id.FormProgressBar); } }
        ImageView actionBarUp { get { return Activity.FindViewById<ImageView>(Resource.Id.ActionBarUp); } }
        ImageView actionBarHome { get { return Activity.FindViewById<ImageView>(Resource.Id.ActionBarHome); } }
        FrameLayout actionBarContent { get { return Activity.FindViewById<FrameLayout>(Resource.Id.ActionBarContent); } }

        public bool ShowBackButton
        {
            get { return showBackButton; }
            set
            {
                if (showBackButton != value)
                {
                    showBackButton = value;
                    RaisePropertyChanged("ShowBackButton");
                }
            }
        }

        internal void RegisterControl(Control control)
        {
            controls.Add(control);
        }

        /// <summary>
        /// True once Close has completed; reset when an activity is created and again after
        /// OnActivityDestroy has used it.
        /// </summary>
        bool closed;
        public virtual void OnActivityCreate(Bundle savedInstanceState)
        {
            closed = false;
            // The theme is set before any view is inflated, as Android requires for it to affect
            // those views.
            if (ThemeId != 0)
            {
                Activity.SetTheme(ThemeId);
            }

            // The shared base layout provides the FormContent, FormProgressBar and action bar
            // views that the rest of this method and the lookups above depend on.
            View formBaseLayout = Activity.LayoutInflater.Inflate(Resource.Layout.Form, null);
            Activity.SetContentView(formBaseLayout);

            View formLayout = GetFormLayout();
            if (formLayout != null)
            {
                FrameLayout formContent = Activity.FindViewById<FrameLayout>(Resource.Id.FormContent);
                formContent.AddView(formLayout);
            }
            ImageView actionBarHome = Activity.FindViewById<ImageView>(Resource.Id.ActionBarHome);
            actionBarHome.SetImageResource(BelrelioApplication.App.GetActionBarIconResourceId());
            if (GetActionBarContentResourceId() != 0)
            {
                FrameLayout actionBarContent = Activity.FindViewById<FrameLayout>(Resource.Id.ActionBarContent);
                Activity.LayoutInflater.Inflate(GetActionBarContentResourceId(), actionBarContent);
            }

            // Saved members are restored before the title is pushed and the controls are created,
            // so both see the restored values.
            if (savedInstanceState != null)
            {
                ActivityRestoreState(savedInstanceState);
            }
            Activity.Title = Title;
            // The handler is bound to the current thread's looper and is used to post progress bar
            // changes.
            handler = new Handler();
            foreach (Control c in controls)
            {
                c.Create();
            }
            // State becomes OnCreated only after every step above has succeeded.
            formState = FormState.OnCreated;
        }

        /// <summary>
        /// Pending result for ShowActivity; only one call can wait at a time, because a new call
        /// replaces the pending source.
        /// </summary>
        TaskCompletionSource<Intent> activityResult;
        /// <summary>
        /// Guards Close against re-entry while OnClosing or OnClosed is still being awaited.
        /// </summary>
        bool closing;

        [Obsolete("Use OnClosing(..)")]
        public async Task BackClick()
        {
            await OnActivityBackPressed();
          
        }

        public virtual void OnActivityResume()
        {
        }

        public virtual void OnActivityStart()
        {
            // The most recently started form becomes CurrentForm; it is cleared only if this form
            // is still current when its activity is destroyed.
            CurrentForm = this;
            formState = FormState.OnStarted;
        }

        public virtual void OnActivityStop()
        {
            formState = FormState.OnStoped;
        }

        public virtual void OnActivityDestroy()
        {
            // Destroy and ActivityDestroy are raised first, while Activity and the controls are
            // still usable by handlers.
            if (Destroy != null)
            {
                Destroy(this, EventArgs.Empty);
            }

            if (ActivityDestroy != null)
            {
                ActivityDestroy(this, EventArgs.Empty);
            }

            foreach (Control c in controls)
            {
                c.Destroy();
            }

            // force dismisses the dialog whatever the nesting count.
            if(progressDialog != null)
            {
                HideProgress("", true);
            }

            // The model for this activity's intent action is removed only when Close completed;
            // destruction without Close leaves it in place.
            if (closed)
            {
                ActivityBase.RemoveModel(Activity.Intent.Action);
            }

            handler.Dispose();
            handler = null;
            // Detaching the activity lets OnSetActivity accept the next one.
            Activity = null;

            closed = false;

            MemoryHelper.GCToLog();

            if (CurrentForm == this)
            {
                CurrentForm = null;
            }

            formState = FormState.OnDestroied;
        }

        public event EventHandler ActivityDestroy;

        /// <summary>
        /// Accepts one activity at a time; attaching a second one before OnActivityDestroy clears
        /// Activity throws, with both intent actions in the message.
        /// </summary>
        public void OnSetActivity(ActivityBase activity)
        {
            if (Activity == null)
            {
                Activity = activity;
                return;
            }

            throw new Exception("Already exist Activity " + GetType().Name + Activity.Intent.Action + " - " + activity.Intent.Action);
        }

        /// <summary>
        /// Uses request code 1, and OnActivityResult completes the awaited task with the returned
        /// intent, which may be null. The source is cleared after the await, so a later result with
        /// code 1 completes nothing.
        /// </summary>
        public async Task<Intent> ShowActivity(Intent intent)
        {
            activityResult = new TaskCompletionSource<Intent>();
            Activity.StartActivityForResult(intent, 1);
            Intent result = await activityResult.Task;
            activityResult = null;

            return result;
        }

        public IMenu MainMenu { get; private set; }

        /// <summary>
        /// Each call returns a new converter; the visible and invisible forms differ only in the
        /// flag passed to VisibleConverter.
        /// </summary>
        public IBindingConverter GetVisibleConverter()
        {
            return new VisibleConverter(false);
        }

        public IBindingConverter GetInvisibleConverter()
        {
            return new VisibleConverter(true);
        }

        /// <summary>
        /// Finds public and non-public instance properties and fields that carry
        /// SaveStateAttribute, inherited attributes included, and converts the string stored under
        /// each member's name back to its type. Private members declared on base classes of the
        /// runtime type are not returned by reflection here, so they are not restored.
        /// </summary>
        void ActivityRestoreState(Bundle savedInstanceState)
        {
            ObjectConverter oc = new ObjectConverter();

            foreach (var prop in GetType().GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance))
            {
                if (prop.GetCustomAttributes(typeof(SaveStateAttribute), true).Length > 0)
                {
                    prop.SetValue(this, ObjectConverter.FromString(savedInstanceState.GetString(prop.Name), prop.PropertyType), null);
                }
            }

            foreach (var prop in GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance))
            {
                if (prop.GetCustomAttributes(typeof(SaveStateAttribute), true).Length > 0)
                {
                    prop.SetValue(this, ObjectConverter.FromString(savedInstanceState.GetString(prop.Name), prop.FieldType));
                }
            }
        }

        /// <summary>
        /// Restores the marked members again, then lets subscribers read their own entries from the
        /// same bundle.
        /// </summary>
        public virtual void OnActivityRestoreInstanceState(Bundle savedInstanceState)
        {
            
            ActivityRestoreState(savedInstanceState);

            if (RestoreState != null)
            {
                RestoreState(this, new BundleEvenArgs(savedInstanceState));
            }
        }

        /// <summary>
        /// Mirror of ActivityRestoreState: each marked property and field is written as a string
        /// under its name, then SaveState subscribers can add entries. Example: a field int page =
        /// 3 marked SaveState is stored as ObjectConverter.ToString(3) under the key "page".
        /// </summary>
        public virtual void OnActivitySaveInstanceState(Bundle outState)
        {
            foreach (var prop in GetType().GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance))
            {
                if (prop.GetCustomAttributes(typeof(SaveStateAttribute), true).Length > 0)
                {
                    outState.PutString(prop.Name, ObjectConverter.ToString(prop.GetValue(this, null)));
                }
            }

            foreach (var prop in GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance))
            {
                if (prop.GetCustomAttributes(typeof(SaveStateAttribute), true).Length > 0)
                {
                    outState.PutString(prop.Name, ObjectConverter.ToString(prop.GetValue(this)));
                }
            }

            if (SaveState != null)
            {
                SaveState(this, new BundleEvenArgs(outState));
            }
        }

        /// <summary>
        /// Destroys and disposes every registered control and empties the set; then, unless the
        /// form is already closed, it starts Close, which OnClosing can still cancel.
        /// </summary>
        public virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (Control c in controls)
                {
                    c.Destroy();
                    c.Dispose();
                }
                controls.Clear();

                if (!closed)
                {
                    Close();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Override to veto closing by setting Cancel on the argument; the default allows it.
        /// </summary>
        protected virtual async Task OnClosing(CancelEventArgs arg)
        {

        }

        /// <summary>
        /// Runs after closing is confirmed, before closed is set and Closed is raised.
        /// </summary>
        protected virtual async Task OnClosed()
        {

        }

        public event EventHandler Closed;
        public async Task Close()
        {
            // A call made while a close is running, or after one has finished, does nothing.
            if (closing || closed)
            {
                return;
            }

            closing = true;
            try
            {
                CancelEventArgs arg = new CancelEventArgs();
                await OnClosing(arg);
                // A cancelled close leaves closed false, and the finally block resets closing, so
                // Close can be tried again.
                if (arg.Cancel)
                {
                    return;
                }

                await OnClosed();
                closed = true;
                if (Closed != null)
                {
                    Closed(this, EventArgs.Empty);
                }

                // Finish is skipped when no activity is attached or it is already finishing.
                if (Activity != null && !Activity.IsFinishing)
                {
                    Activity.Finish();
                }
            }
            finally
            {
                closing = false;
            }
        }

        /// <summary>
        /// Default back handling closes the form; overrides can replace it.
        /// </summary>
        public virtual async Task OnActivityBackPressed()
        {
            await Close();
        }

        #region ShowProgress

        /// <summary>
        /// Toggles the progress bar inside the base layout rather than the dialog, posting the
        /// change through handler. The returned task completes 20 ms after posting, not when the
        /// bar is shown.
        /// </summary>
        public async Task SpecialProgressShow()
        {
            handler.Post(() => { formProgressBar.Visibility = ViewStates.Visible; });
            await Task.Delay(20);
        }

        public async Task SpecialProgressHide()
        {
            handler.Post(() => { formProgressBar.Visibility = ViewStates.Gone; });
            await Task.Delay(20);
        }

        /// <summary>
        /// Wraps an awaited action in the counted progress dialog. The finally block hides the
        /// dialog even when the action throws; the exception then propagates and skips the delay.
        /// </summary>
        public async Task ExecuteAsync1<T1, T2>(string message, Func<T1, T2, Task> action, T1 arg1, T2 arg2)
        {
            await ShowProgress(message);
            try
            {
                await action(arg1, arg2);
            }
            finally
            {
                HideProgress(message);
            }
            await Task.Delay(20);
        }
       
        public async Task ExecuteAsync1<T1>(string message, Func<T1, Task> action, T1 arg1)
        {
            await ShowProgress(message);
            try
            {
                await action(arg1);
            }
            finally
            {
                HideProgress(message);
            }
            await Task.Delay(20);
        }

        public async Task ExecuteAsync1(string message, Func<Task> action)
        {
            await ShowProgress(message);
            try
            {
                await action();
            }
            finally
            {
                HideProgress(message);
            }
            await Task.Delay(20);
        }

        /// <summary>
        /// Runs a synchronous action under the progress dialog. An exception is not rethrown: it is
        /// shown in a dialog titled by the LIcense_Error localization key, whose message is error,
        /// or the exception's message when error is empty.
        /// </summary>
        public async Task ExecuteAsync(string message, Action action, string error = "")
        {
            await ShowProgress(message);
            try
            {
                action();
            }
            catch (Exception ex)
            {
                if (error == "")
                {
                    error = ex.Message;
                }
                using (CustomDialog dialog = new CustomDialog(this, LocalizationService.Current["LIcense_Error"], error, DialogButtons.Ok))
                {
                    dialog.Show();
                }
            }
            finally
            {
                HideProgress(message);
            }
            await Task.Delay(20);
        }

        /// <summary>
        /// The one dialog shared by nested ShowProgress calls; progressCount counts the calls not
        /// yet matched by HideProgress.
        /// </summary>
        ProgressDialog progressDialog;
        int progressCount;

        public async Task ShowProgress(string message)
        {
            // Example: ShowProgress("A") makes the count 1 and creates the dialog;
            // ShowProgress("B") makes it 2 and only changes the message; HideProgress("A") brings
            // it back to 1 and restores message A; a final HideProgress brings it to 0 and
            // dismisses the dialog.
            progressCount++;

            if (progressCount == 1)
            {
                if (Activity != null)
                {
                    progressDialog = new ProgressDialog(Activity);
                    progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progressDialog.SetMessage(message);
                    progressDialog.Indeterminate = true;
                    progressDialog.SetCancelable(false);
                    progressDialog.Show();
                    await Task.Delay(20);
                }
                else
                {
                    // Without an activity no dialog can be created, so the increment is undone.
                    progressCount--;
                }
            }
            else if (progressDialog != null)
            {
                progressDialog.SetMessage(message);
            }
        }

        public void HideProgress(string message, bool force = false)
        {
            // The count is decremented even when force is set; force only decides whether the
            // dialog is torn down.
            progressCount--;
            if (progressCount == 0 || force)
            {
                if (progressDialog != null)
                {
                    if (progressDialog.IsShowing)
                    {
                        progressDialog.Dismiss();
                    }
                    progressDialog.Dispose();
                    progressDialog = null;
                }
            }
            else if (progressDialog != null)
            {
                progressDialog.SetMessage(message);
            }
        }

        #endregion

        /// <summary>
        /// Request code 1 belongs to ShowActivity; every result, including that one, is also raised
        /// through ActivityResult.
        /// </summary>
        public virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (requestCode == 1)
            {
                if (activityResult != null)
                {
                    activityResult.SetResult(data);
                }
            }

            if (ActivityResult != null)
            {
                ActivityResult(this, new ActivityResultEventArgs(requestCode, resultCode, data));
            }
        }

        public event EventHandler<ActivityResultEventArgs> ActivityResult;
        public event EventHandler<BundleEvenArgs> RestoreState;
        public event EventHandler<BundleEvenArgs> SaveState;

        public event EventHandler Destroy;
    }
}
