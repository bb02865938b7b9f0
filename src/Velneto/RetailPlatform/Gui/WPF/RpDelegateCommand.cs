/*
 * Wraps an execute delegate and an optional can-execute predicate as a WPF ICommand, and logs and
 * swallows any exception that either delegate throws. CanExecute remembers its last answer and
 * raises CanExecuteChanged only when that answer changes, sending it to the application
 * dispatcher.
 */
using System;
using Velneto.RetailPlatform.Logging;
using System.Windows.Input;

namespace Velneto.RetailPlatform.Gui.WPF
{
    public class RpDelegateCommand : ICommand
    {
        private Func<object, bool> _canExecute;

        private Action<object> _executeAction;

        /// <summary>
        /// Holds the last value CanExecute returned; it starts false, so a first query that answers
        /// true raises CanExecuteChanged once.
        /// </summary>
        private bool _canExecuteCache;

        public RpDelegateCommand(Action<object> executeAction, Func<object, bool> canExecute)
        {
            _executeAction = executeAction;
            _canExecute = canExecute;
        }

        public void RaiseCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
            {
                try
                {
                    // On the application dispatcher's thread the event is raised at once; from any
                    // other thread it is queued there with BeginInvoke, which returns without
                    // waiting.
                    if (WpfGuiUtils.ApplicationDispatcher.CheckAccess())
                    {
                        CanExecuteChanged(this, new EventArgs());
                    }
                    else
                    {
                        WpfGuiUtils.ApplicationDispatcher.BeginInvoke((Action)(() =>
                        {
                            CanExecuteChanged(this, new EventArgs());
                        }));
                    }
                }
                catch (Exception e)
                {
                    new LoggingHelper("RpDelegateCommand").LogErr("Exception thrown by CanExecuteChanged: {0}", e.ToString());
                }
            }
        }

        public event System.EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // With no predicate the command can always execute; with a predicate, one that throws
            // leaves result false.
            bool result = _canExecute == null;

            try
            {
                if (_canExecute != null)
                {
                    result = _canExecute(parameter);
                }
            }
            catch (Exception e)
            {
                new LoggingHelper("RpDelegateCommand").LogErr("Exception thrown by canExecute: {0}", e.ToString());
            }

            // Because the event is raised only on a change, repeated queries that give the same
            // answer fire nothing.
            if (_canExecuteCache != result)
            {
                _canExecuteCache = result;
                this.RaiseCanExecuteChanged();
            }

            return _canExecuteCache;
        }

        public void Execute(object parameter)
        {
            try
            {
                // With a null action, Execute does nothing.
                if (_executeAction != null)
                {
                    _executeAction(parameter);
                }
            }
            catch (Exception e)
            {
                new LoggingHelper("RpDelegateCommand").LogErr("Exception thrown by executeAction: {0}", e.ToString());
            }
        }
    }
}
