/*
 * Serves as the base for screens that take a Form model from a static registry keyed by the
 * starting intent's action, hold it in a DataContext and forward their lifecycle callbacks to it.
 * View inflation is intercepted so that tag names resolve to Android.Widget types in the
 * registered assemblies, and each view created this way gets bindings from DataContextHelper.
 * AddModel must register a model under the intent action before the activity is created. Nested
 * inflation tracks its contexts on a stack.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Widget;
using Android.OS;
using Android.Content;
using Android.Runtime;
using Android.Views;
using System.Reflection;
using System.ComponentModel;
using Google.Analytics.Tracking;

namespace Belrelio.Core
{
    public abstract class ActivityBase : Activity , INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by all activities. Dictionary.Add in AddModel throws on a duplicate action, so an
        /// action must be removed with RemoveModel before it is registered again.
        /// </summary>
        internal static Dictionary<string, Form> models = new Dictionary<string, Form>();

        public static HashSet<Assembly> BindingAsseblies = new HashSet<Assembly>();
        /// <summary>
        /// Caches lookups by the raw tag name, misses included as null, so each name scans the
        /// assemblies only once.
        /// </summary>
        static Dictionary<string, Type> bindingAssembliesDic = new Dictionary<string, Type>();
        public static void RegisterBindingAssembly(Assembly asm)
        {
            BindingAsseblies.Add(asm);
        }
        static ActivityBase()
        {
            RegisterBindingAssembly(typeof(View).Assembly);
            RegisterBindingAssembly(typeof(ActivityBase).Assembly);
        }
        
        public ActivityBase(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
        public ActivityBase()
        {
            // Adds the derived activity's assembly. The HashSet ignores repeats, and the handle
            // constructor above skips this step.
            RegisterBindingAssembly(this.GetType().Assembly);
        }
        public Form FormModel
        {
            get
            {
                DataContext c = this.DataContext;
                // Throws if OnCreate has not set DataContext yet, and yields null when no model
                // was registered for the action.
                return (Form)c.Model; 
            }

        }
        internal static Form GetModel(string action)
        {
            if (models.ContainsKey(action))
            {
                return models[action];
            }
            return null;
        }
        internal static void AddModel (string action, Form model)
        {
            models.Add(action, model);
        }
        internal static void RemoveModel(string action)
        {
            models.Remove(action);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.DataContext = new DataContext();
            DataContext.Model = GetModel(Intent.Action);
            // Links the model to this activity before its create hook runs, so the intent's action
            // must already have a model in the registry.
            FormModel.OnSetActivity(this);
            FormModel.OnActivityCreate(savedInstanceState);
            if (ActionBar != null)
            {
                ActionBar.Hide();
            }
        }

        protected override void OnDestroy()
        {
            // The model is notified first, while the DataContext it may use still exists. Nulling
            // the context afterwards lets the window callbacks below skip it.
            FormModel.OnActivityDestroy();
            DataContext.Dispose();
            this.DataContext = null;
            base.OnDestroy();
        }
        protected override void OnStart()
        {
            base.OnStart();
            FormModel.OnActivityStart();
            EasyTracker.GetInstance(this).ActivityStart(this);
        }
        protected override void OnStop()
        {
            // Tracking stops before the base stop, mirroring OnStart, where tracking begins after
            // the base start.
            EasyTracker.GetInstance(Android.App.Application.Context).ActivityStop(this);
            base.OnStop();
            FormModel.OnActivityStop();
        }
        protected override void OnResume()
        {
            base.OnResume();
            FormModel.OnActivityResume();
        }
        public override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // Guarded because OnDestroy leaves DataContext null.
            if (DataContext != null)
            {
                DataContext.Active = true;
            }
        }
        public override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            if (DataContext != null)
            {
                DataContext.Active = false;
            }
        }

        public override View OnCreateView(View parent,string name, Context context, Android.Util.IAttributeSet attrs)
        {
            View view = null;
            var componentType = GetTypeByName(name);
            if (componentType != null)
            {
                // Requires a constructor taking (Context, IAttributeSet). The new view is bound
                // against the activity's DataContext, not against InflateContext.
                view = (View)Activator.CreateInstance(componentType, context, attrs);
                DataContextHelper.UpdateBindings(DataContext, view, context, attrs, 0);
                return view;
            }
            
            return base.OnCreateView(parent,name, context, attrs);
        }
        private System.Type GetTypeByName(string name)
        {
            if (bindingAssembliesDic.ContainsKey(name))
                    return bindingAssembliesDic[name];
            // Keeps only the last dot-separated segment, so a tag such as my.app.Button becomes
            // Button and is looked up as Android.Widget.Button.
            string n = name.Contains(".") ? name.Substring(name.LastIndexOf('.') + 1) : name;
            string fullName = "Android.Widget." + n;
            // HashSet enumeration order is unspecified, so if two assemblies define the same name,
            // either one may win.
            foreach (Assembly asm in BindingAsseblies)
            {
                var t = asm.GetType(fullName);
                if (t != null)
                {
                    bindingAssembliesDic.Add(name, t);
                    return t;
                }
            }
            bindingAssembliesDic.Add(name, null);
            return null;
        }
        public override void OnBackPressed()
        {
            // The base is not called, so the activity is not finished by default, and handling the
            // back press is left to the model.
            FormModel.OnActivityBackPressed();
        }
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            FormModel.OnActivityResult(requestCode, resultCode, data);
            base.OnActivityResult(requestCode, resultCode, data);
        }
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            FormModel.OnActivitySaveInstanceState(outState);
        }
        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
            FormModel.OnActivityRestoreInstanceState(savedInstanceState);
        }

        Stack<DataContext> dataContexts = new Stack<DataContext>();
        /// <summary>
        /// Returns the innermost pushed context during nested inflation, and otherwise the
        /// activity's own context.
        /// </summary>
        public DataContext InflateContext
        {
            get {
                if (dataContexts.Count > 0)
                {
                    return dataContexts.Peek();
                }
                return DataContext;
            }
        }
        /// <summary>
        /// Each call must be matched by EndInflateDataContext. Passing null pushes the current
        /// DataContext.
        /// </summary>
        public void BeginInflateDataContext(DataContext dContext = null)
        {
            if ( dContext != null)
            {
                dataContexts.Push(dContext);
            }
            else
                dataContexts.Push(DataContext);
        }
        public void EndInflateDataContext()
        {
            // Throws InvalidOperationException if the stack is empty.
            dataContexts.Pop();
        }
        DataContext dataContext;
        public DataContext DataContext
        {
            get{
                    return dataContext;
            }
            set
            {
                if (dataContext != value)
                    dataContext = value;
            }
        }


        #region INotifyPropertyChanged implementation
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copied to a local so that a handler removed between the check and the call cannot
            // cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
