/*
 * Drives forms on an Android device through the test app. Each test launches a form as the main
 * form and finds views in its activity by resource id. It then checks that bindings carry values
 * in both directions and that a bound button action receives the view and a word. Other tests
 * check that the file picker lists a folder and opens a file, and that a saved-state member starts
 * at its default. After each test, Dispose closes the main form so the next launch builds a new
 * activity.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Widget;
using Belrelio.Core;
using Xunit;

namespace Belrelio.Core.Android.Tests
{
    public class AndroidCoreTests : IDisposable
    {
        [Fact]
        public void InflatedViewFollowsItsModelAndCallsItsAction()
        {
            // Launch makes this form the launcher's main form and starts the app, so the views'
            // values come from the layout's bindings to this form, starting with Name's "Ada".
            var form = TestApp.Launch(new BindingForm());
            var box = form.Activity.FindViewById<BTextBox>(Resource.Id.NameBox);
            var button = form.Activity.FindViewById<BButton>(Resource.Id.GreetButton);
            Assert.Equal("Ada", box.Text);

            form.Name = "Grace";
            Assert.Equal("Grace", box.Text);

            // Setting the box writes back to the model, the reverse of the step above.
            box.Text = "Linus";
            Assert.Equal("Linus", form.Name);

            // The bound action gets the clicked view and a word, and the greeting ends with the
            // view's id, so the expected text is built from the same resource id.
            button.PerformClick();
            Assert.Equal("Hello Linus from " + Resource.Id.GreetButton, form.Greeting);
        }

        [Fact]
        public void PathFollowsTheObjectThatReplacesAPartOfIt()
        {
            var form = TestApp.Launch(new BindingForm());
            var button = form.Activity.FindViewById<BButton>(Resource.Id.GreetButton);
            // The button is bound through the Person path; after the whole Person is replaced, a
            // change on the new object must still reach the button.
            form.Person = new Person { Name = "Barbara" };
            Assert.Equal("Barbara", button.Text);

            form.Person.Name = "Donald";
            Assert.Equal("Donald", button.Text);
        }

        [Fact]
        public void RadioButtonsBoundToOneValueDoNotWriteBackWhatTheModelSetsOnThem()
        {
            var form = TestApp.Launch(new BindingForm());
            var solid = form.Activity.FindViewById<BButton>(Resource.Id.SolidButton);
            var gradient = form.Activity.FindViewById<BButton>(Resource.Id.GradientButton);
            Assert.True(solid.Checked);

            // Clicking Gradient sets Mode, and the model then unchecks Solid; Mode staying
            // Gradient shows that this unchecking was not written back.
            gradient.PerformClick();
            Assert.Equal(FillMode.Gradient, form.Mode);
            Assert.False(solid.Checked);
        }

        [Fact]
        public void FilePickerListsAFolderAndOpensAFileFromIt()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(Path.Combine(folder, "Drawings"));
            File.WriteAllText(Path.Combine(folder, "Plan.grl"), "");
            File.WriteAllText(Path.Combine(folder, "Notes.txt"), "");
            var main = TestApp.Launch(new HostForm());

            // With the extension filter "grl", Notes.txt is left out; ".." comes first, then the
            // folder, then the file, giving "..", "Drawings", "Plan.grl".
            var picker = new FilePickerForm(main, folder, false);
            picker.FileExtensions = new[] { "grl" };
            var shown = picker.ShowModal();
            // ShowModal only queues the UI work, so the queue must run before the list's children
            // are read.
            Device.RunUiQueue();
            var list = picker.Activity.FindViewById<BListView>(Belrelio.Core.Resource.Id.FileList);
            var items = Enumerable.Range(0, list.ChildCount).Select(i => ((FileItemView)list.GetChildAt(i)).Value.Name).ToList();
            Assert.Equal(new[] { "..", "Drawings", "Plan.grl" }, items);

            // Clicking the third row, "Plan.grl", must complete the modal task with true and set
            // FullFileName to the file's full path.
            list.PerformItemClick(list.GetChildAt(2), 2, 0);
            Device.RunUiQueue();
            Assert.True(shown.Result);
            Assert.Equal(Path.Combine(folder, "Plan.grl"), picker.FullFileName);
        }

        [Fact]
        public void FormWithASavedStateMemberStartsWithNoSavedState()
        {
            var form = TestApp.Launch(new SavedStateForm());
            // A fresh form has no saved state to restore, so Draft keeps its initial "Plan" once
            // the form reaches OnStarted.
            Assert.Equal(FormState.OnStarted, form.FormState);
            Assert.Equal("Plan", form.Draft);
        }

        // Closing the main form ends its activity, so the next test's launcher makes its own.
        public void Dispose()
        {
            Launcher.MainForm.Close();
            Device.RunUiQueue();
        }
    }
}
