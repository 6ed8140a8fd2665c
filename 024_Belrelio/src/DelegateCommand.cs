using System;
using System.Windows.Input;

namespace Belrelio
{
    /// <summary>
    /// A command whose sole purpose is to relay its functionality to other objects by invoking delegates.
    /// </summary>
    public sealed class DelegateCommand : DelegateCommandBase, ICommand
    {
        /// <summary>
        /// Either delegate may be null; both are fixed at construction.
        /// </summary>
        private Action execute;
        private Func<bool> canExecute;

        /// <summary>
        /// Creates a new instance of <see cref="DelegateCommand"/> with the specified execute action.
        /// </summary>
        /// <param name="execute">The action to execute when the command is invoked.</param>
        /// <param name="canExecute">The function get the can execute state.</param>
        public DelegateCommand(Action execute, Func<bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        #region ICommand Members

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="parameter">Data used by the command. If the command does not require data to be passed, this object can be set to null.</param>
        /// <returns>true if this command can be executed; otherwise, false.</returns>
        public bool CanExecute(object parameter)
        {
            // Without a canExecute function the command is always enabled.
            return canExecute == null || canExecute();
        }

        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        /// <param name="parameter">Data used by the command. If the command does not require data to be passed, this object can be set to null.</param>
        public void Execute(object parameter)
        {
            // A null execute action makes invoking the command a no-op. The parameter is ignored
            // in both methods.
            if (execute != null)
                execute();
        }

        #endregion
    }

    /// <summary>
    /// A DelegateCommand whose delegates take the command parameter as a T.
    /// </summary>
    public sealed class DelegateCommand<T> : DelegateCommandBase, ICommand
    {
        private Action<T> execute;
        private Func<T, bool> canExecute;

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(Cast(parameter));
        }

        public void Execute(object parameter)
        {
            if (execute != null)
                execute(Cast(parameter));
        }

        // A null parameter stands for the default value of a value type T.
        private static T Cast(object parameter)
        {
            return parameter == null ? default(T) : (T)parameter;
        }
    }
}
