/*
 * An ICommand that can never run: CanExecute always returns false, Execute throws, and
 * CanExecuteChanged is never raised.
 */
using System;
using System.Windows.Input;

namespace Belrelio
{
    public sealed class DisabledCommand : ICommand
    {
        public bool CanExecute(object parameter)
        {
            return false;
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            throw new NotSupportedException();
        }
    }
}
