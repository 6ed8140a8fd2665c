using System;
using System.ComponentModel;
using Android.App;
using Android.Runtime;
using Android.Views;
using Belrelio.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Belrelio.Core.Android.Tests
{
    /// <summary>
    /// The test's app: its activity hosts the forms, and the launcher makes MainForm the main form.
    /// </summary>
    public class TestApp : BelrelioApplication
    {
        public TestApp(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override int GetActionBarIconResourceId()
        {
            return Belrelio.Core.Resource.Drawable.File;
        }

        public override Type GetAppActivityType()
        {
            return typeof(TestActivity);
        }

        /// <summary>
        /// Starts the app as the device does (application, then the launcher), with form as main form.
        /// </summary>
        public static T Launch<T>(T form) where T : Form
        {
            Launcher.MainForm = form;
            Device.CreateApplication(typeof(TestApp));
            Device.Launch(typeof(Launcher));
            return form;
        }
    }

    public class TestActivity : ChildActivity
    {
    }

    public class Launcher : SplashActivity
    {
        public static Form MainForm;

        public override Form CreateMainForm()
        {
            return MainForm;
        }
    }

    public class HostForm : Form
    {
    }

    /// <summary>
    /// A form with a member kept in the activity's saved state.
    /// </summary>
    public class SavedStateForm : Form
    {
        [SaveState]
        public string Draft { get; set; } = "Plan";
    }

    public enum FillMode
    {
        Solid,
        Gradient
    }

    public class Person : Observable
    {
        private string name;

        public string Name
        {
            get { return name; }
            set { SetProperty(ref name, value); }
        }
    }

    /// <summary>
    /// The model of the BindingForm layout.
    /// </summary>
    public class BindingForm : Form
    {
        private string name = "Ada";
        private Person person = new Person { Name = "Alan" };
        private FillMode mode;

        public string Name
        {
            get { return name; }
            set { SetProperty(ref name, value); }
        }

        public Person Person
        {
            get { return person; }
            set { SetProperty(ref person, value); }
        }

        public FillMode Mode
        {
            get { return mode; }
            set { SetProperty(ref mode, value); }
        }

        public string Greeting { get; private set; }

        public void Greet(View view, string word)
        {
            Greeting = word + " " + Name + " from " + view.Id;
        }

        public IBindingConverter GetModeConverter()
        {
            return new EnumConverter<FillMode>();
        }

        protected override int GetFormLayoutResourceId()
        {
            return Resource.Layout.BindingForm;
        }
    }

    /// <summary>
    /// The test's resources, as the build makes them for a library.
    /// </summary>
    public class Resource
    {
        public class Id
        {
            static Id()
            {
                ResourceIdManager.UpdateIdValues();
            }

            public static int NameBox;
            public static int GreetButton;
            public static int SolidButton;
            public static int GradientButton;
        }

        public class Layout
        {
            static Layout()
            {
                ResourceIdManager.UpdateIdValues();
            }

            public static int BindingForm;
        }
    }
}
