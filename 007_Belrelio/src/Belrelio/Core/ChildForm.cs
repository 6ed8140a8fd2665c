/*
 * A form shown on top of a parent form that returns a dialog-style result. Show registers the form
 * with ActivityBase under a per-instance action string and passes that string to the parent's
 * Show. ShowModal awaits a task that OnClosed completes. Ok and Cancel set the result before
 * closing, and pressing back cancels. When the parent's activity is destroyed, the child closes at
 * once, or on its first OnActivityCreate if its own activity does not exist yet.
 */
using System;
using Android.App;
using System.Threading.Tasks;

namespace Belrelio.Core
{
    public abstract class ChildForm:Form
    {
        private bool needClose;

        public ChildForm(Form parent)
        {
            Parent = parent;
            Parent.ActivityDestroy+=Parent_ActivityDestroy;

            // A static counter gives each instance its own action string. For example, the third
            // child created gets "Belrelio.Form.2".
            ActionCode = modelNumber++;
            this.ShowBackButton = true;
        }
        private void Parent_ActivityDestroy(object sender, EventArgs e)
        {
            // Unsubscribing first makes the handler run at most once for each child.
            Parent.ActivityDestroy -= Parent_ActivityDestroy;
            if (base.Activity != null)
                Close();
            else
                needClose = true;
        }
        public Form Parent {get;private set;}
        protected new int ActionCode
        {
            get;
            private set;
        }
        private string Action
        {
            get
            {
                return "Belrelio.Form." + ActionCode.ToString();
            }
        }
        public override void OnActivityCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnActivityCreate(savedInstanceState);
            if (needClose)
                Close();

        }

        public async override Task OnActivityBackPressed()
        {
             await Cancel();
        }

        
        public virtual async Task Ok()
        {
            dialogResult = true;
            await Close();
        }
        public virtual async Task Cancel()
        {
            dialogResult = false;
            await Close();
        }
        private void SetDialogResult(bool ok)
        {
            dialogResultTask.TrySetResult(ok);
        }
        protected override async Task OnClosed()
        {
            await base.OnClosed();
            // Current-form status goes back to the parent only if this form was current, so
            // closing a background child does not change it.
            if (CurrentForm == this)
                CurrentForm = Parent;
            // TrySetResult keeps the first result if the form closes again, instead of throwing.
            SetDialogResult(dialogResult);
        }

        private static int modelNumber = 0;

        bool dialogResult;
        TaskCompletionSource<bool> dialogResultTask;
        public void Show()
        {
            ActivityBase.AddModel(Action, this);

            // Each Show gets a new task, and the result is reset so that a close without Ok
            // reports false.
            dialogResultTask = new TaskCompletionSource<bool>();
            dialogResult = false;
            Parent.Show(Action);
        }

        public async Task<bool> ShowModal()
        {
            Show();
            await dialogResultTask.Task;
            // The task has already completed here, so reading Result does not block.
            return dialogResultTask.Task.Result;
        }
    }
}
