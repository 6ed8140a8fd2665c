/*
 * Menu command that runs a stored delegate with the given parameter. It can execute when no
 * CanExecuteCommand predicate is set or when the predicate returns true.
 */
using System;
using System.Windows.Input;

namespace Belrelio.Core
{
    public class MenuCommand : ICommand
    {
        public MenuCommand(Action<object> action, bool checkable = false)
        {
            Action = action;
            Checkable = checkable;
        }

        public Action<object> Action { get; private set; }

        public bool Checkable { get; set; }

        /// <summary>
        /// The parameter is ignored; only the predicate decides.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return CanExecuteCommand == null || CanExecuteCommand();
        }

        public Func<bool> CanExecuteCommand { get; set; }

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            Action(parameter);
        }
    }
}
