/*
 * Base for commands whose Update raises CanExecuteChanged with empty args, so bound controls
 * re-query whether the command can run.
 */
using System;
using System.Windows;

namespace Belrelio
{
    public abstract class DelegateCommandBase
    {
        public void Update()
        {
            RaiseCanExecuteChanged();
        }

        private void RaiseCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
                CanExecuteChanged(this, EventArgs.Empty);
        }
        
        public event EventHandler CanExecuteChanged;
    }
}
