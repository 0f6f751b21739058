using System;
using System.Diagnostics;
using System.Windows.Input;

namespace UpdaterWrapperDotNet.WPFDialogs
{
    /// <summary>
    /// A command whose sole purpose is to relay to a functions that handle the actions.
    /// </summary>
    internal class RelayCommand : ICommand
    {
        /// <summary>
        /// Never null after construction, so Execute can call it without a check.
        /// </summary>
        private readonly Action<object> _execute;
        /// <summary>
        /// May be null; a null predicate means the command is always enabled.
        /// </summary>
        private readonly Predicate<object> _canExecute;

        /// <summary>
        /// Creates a new command that can always execute.
        /// 
        /// Notes: all exceptions from _execute (as well as TargetInvocationException) are rethrown
        /// </summary>
        /// <param name="execute">The execution logic.</param>
        /// <exception cref="System.ArgumentNullException">If the execute argument is null.</exception>
        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Creates a new command.
        /// 
        /// Notes: all exceptions from _execute (as well as TargetInvocationException) are rethrown
        /// </summary>
        /// <param name="execute">The execution logic.</param>
        /// <param name="canExecute">The execution status logic.</param>
        /// <exception cref="System.ArgumentNullException">If the execute argument is null.</exception>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // Rejecting null here keeps Execute free of a null check on every invocation.
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// Determines whether this instance can execute the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>
        ///   <c>true</c> if this instance can execute the specified parameter; otherwise, <c>false</c>.
        /// </returns>
        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // With no predicate the command reports true for any parameter, including null.
            return _canExecute == null || _canExecute(parameter);
        }

        /// <summary>
        /// Occurs when changes occur that effect whether or not the command should execute.
        /// </summary>
        /// <returns>
        /// CommandManager.RequerySuggested event.
        /// </returns>
        public event EventHandler CanExecuteChanged
        {
            // Handlers go to the global CommandManager, so CanExecute is re-queried whenever WPF
            // suggests a requery rather than on any signal from this command.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// Executes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public void Execute(object parameter)
        {
            // No catch here: any exception thrown by the action propagates straight to the caller.
            _execute(parameter);
        }
    }
}
