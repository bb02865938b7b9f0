using System;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.WPF.CommonXL
{
    /// <summary>
    /// The command of the kiosk's WPF buttons: runs the execute action, asks canExecute whether it may
    /// (the platform's RpDelegateCommand under the name the kiosk's views use).
    /// </summary>
    public class DelegateCommand : RpDelegateCommand
    {
        public DelegateCommand(Action<object> executeAction, Func<object, bool> canExecute)
            : base(executeAction, canExecute)
        {
        }
    }
}
