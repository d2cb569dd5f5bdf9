/*
 * Wraps an action and an optional condition as an ICommand, and Execute checks the condition
 * first, skipping the action when it is false. Nothing watches the condition, so listeners hear of
 * a change only when RaiseCanExecuteChanged is called.
 */
using System;
using System.Windows.Input;

namespace Common.Commands
{
    /// <summary>
    /// A command that runs an action, when the optional condition allows it.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public DelegateCommand(Action execute)
            : this(execute, null)
        {
        }

        public DelegateCommand(Action execute, Func<bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // Without a condition the command can always run.
            return _canExecute == null || _canExecute();
        }

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                _execute();
            }
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
