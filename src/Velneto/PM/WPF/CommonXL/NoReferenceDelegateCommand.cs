using System;
using System.Windows.Input;

namespace Velneto.PM.WPF.CommonXL
{
    /// <summary>
    /// A command that may always execute, for the many items of a list (a thumbnail's select and magnify buttons):
    /// unlike DelegateCommand it keeps no can-execute state and never raises CanExecuteChanged, so the buttons bound to
    /// it hold no reference back to the items through the command's event
    /// </summary>
    public class NoReferenceDelegateCommand : ICommand
    {
        private readonly Action<object> _executeAction;

        public NoReferenceDelegateCommand(Action<object> executeAction)
        {
            _executeAction = executeAction;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            if (_executeAction != null)
            {
                _executeAction(parameter);
            }
        }
    }
}
