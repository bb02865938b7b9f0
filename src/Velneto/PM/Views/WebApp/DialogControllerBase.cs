using System.Threading.Tasks;

using Velneto.PM.CommonForms;

using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.WebApp
{
    /// <summary>
    ///  base controller for dialogs controls that do some task on start and navigate to end of mvu when that tasks are done
    /// </summary>
    public abstract class DialogControllerBase : KioskFormController, FormDialog.IController
    {
        protected object _lock = new object();
        protected bool _isNavigated = true;
        public DialogControllerBase(Navigator navigator) : base(navigator) { }

        // controller will return appropriate text key based on this property after the task has been done
        protected abstract string NavigateValue { get; }
        protected abstract void DoTask();

        protected virtual bool ShowView { get { return true; } }
        public virtual string[] GetMessageArgs()
        {
            return null;
        }


        public virtual ViewChange InitializeKioskFormView()
        {
            _isNavigated = false;

            // if this view is skipable, navigate to next view
            if (!ShowView)
            {
                ThinkAndNavigate(null, -1);
                return ViewChange.None;
            }

            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    DoTask();
                }
                catch (System.Exception ex)
                {
                    System.Diagnostics.Trace.TraceError(ex.ToString());
                    ThinkAndNavigate(null, -1);
                }
            }, TaskCreationOptions.LongRunning);

            return ViewChange.Me;
        }

        public virtual void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
        {
            lock (_lock)
            {
                if (!_isNavigated)
                {
                    _isNavigated = true;
                    Navigate(NavigateValue);
                }
            }
        }
    }
}
