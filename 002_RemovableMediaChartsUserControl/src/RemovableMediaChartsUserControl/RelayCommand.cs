/*
 * Wraps a delegate as a WPF ICommand: Execute passes the command parameter unchanged to the action
 * given to the constructor, CanExecute always returns true, and CanExecuteChanged subscriptions
 * are forwarded to CommandManager.RequerySuggested.
 */
using System;
using System.Windows.Input;

namespace RemovableMediaChartsUserControl
{
    /// <summary>
    /// Command that hands its parameter to the given action; it can always execute.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> m_ActionExecute;

        public RelayCommand(Action<object> ActionExecute_in)
        {
            m_ActionExecute = ActionExecute_in;
        }

        public event EventHandler CanExecuteChanged
        {
            // Handlers go to the CommandManager's global requery event, which WPF raises on its
            // own, for example after input or focus changes.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            m_ActionExecute(parameter);
        }
    }
}
