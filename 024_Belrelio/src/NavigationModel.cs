/*
 * View model for a closable, navigable screen that holds a title, a collection of sub-models whose
 * commands it refreshes along with its own, and activation and close state. Close runs an
 * overridable veto, then UI.ActualClose, then the Closed event. Navigate, Match and GetState are
 * overridable hooks that do nothing here, returning nothing, false and null.
 */
using System;
using System.Windows;

namespace Belrelio
{
    public class NavigationModel: ViewModel
    {
        string title;
        SubModelCollection subModels = new SubModelCollection();
        DelegateCommand closeCommand;

        public NavigationModel(IContainer container)
            : base(container)
        {
        }

        public string Title
        {
            get { return title; }
            protected set
            {
                if (title != value)
                {
                    title = value;
                    RaisePropertyChanged("Title");
                }
            }
        }

        public bool IsClosed { get; private set; }

        public object ModalResult { get; protected set; }

        public SubModelCollection SubModels
        {
            get { return subModels; }
        }

        protected override void UpdateCommands()
        {
            base.UpdateCommands();

            // Sub-model commands are refreshed after the base commands, so one call covers this
            // model and each of its sub-models.
            foreach (SubModel subModel in this.SubModels)
                subModel.Commands.UpdateCommands();
        }

        public DelegateCommand CloseCommand
        {
            get
            {
                if (closeCommand == null)
                    closeCommand = new DelegateCommand(() => Close(), () => true);

                return closeCommand;
            }
        }

        protected bool IsActive { get; private set; }

        [Command]
        public void Close()
        {
            Close(false);
        }

        public void Close(bool ignoreOnClosingTest)
        {
            if (IsClosed)
                return;

            // Passing true skips the OnClosing veto; a false from OnClosing leaves the model open
            // and IsClosed unchanged.
            if (!ignoreOnClosingTest)
                if (!OnClosing())
                    return;

            UI.ActualClose(this);

            if (Closed != null)
                Closed(this, EventArgs.Empty);

            // Set after Closed is raised, so handlers still see IsClosed as false; any later Close
            // returns at the first check.
            IsClosed = true;
        }

        protected virtual bool OnClosing()
        {
            return true;
        }

        public event EventHandler Closed;

        protected internal virtual void Init()
        {
        }

        protected internal virtual void Dispose()
        {
        }

        protected internal virtual void Activate()
        {
            IsActive = true;
        }

        protected internal virtual void Deactivate()
        {
            IsActive = false;
        }

        public virtual void Navigate(ModelLink link)
        {
        }

        public virtual bool Match(ModelLink link)
        {
            return false;
        }

        public virtual ModelLink GetState()
        {
            return null;
        }

        protected void RaiseStateChanged()
        {
            if (StateChanged != null)
                StateChanged(this, EventArgs.Empty);
        }

        public event EventHandler StateChanged;
    }
}
