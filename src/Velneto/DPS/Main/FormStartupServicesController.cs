/*
 * Adapts the PM start-up services controller to the DPS start-up view. The base class reports each
 * service with its own delegate type; this class wraps every report in an EventArgs that is also a
 * FormStartupServices.IServiceInfo and raises it on the view's EventHandler event. Each
 * ServicesModuleDone from the base class calls StartupNextModule.
 */
using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.MainScreen;

namespace Velneto.DPS.Main
{
    /// <summary>
    /// Controller of the DPS start-up services view: the PM start-up controller runs the modules of Cfg
    /// StartupModules\StartList one after the other; each service it reports reaches the view as an IServiceInfo event.
    /// </summary>
    public class FormStartupServicesController : ControllerStartupServices, FormStartupServices.IController
    {
        private EventHandler _servicesListChanged;

        public FormStartupServicesController(Navigator navigator)
            : base(navigator)
        {
            base.ServicesListChanged += new ServicesListChangedHandler(OnServicesListChanged);
            // Each finished module triggers StartupNextModule, so this event drives the modules
            // one after another.
            ServicesModuleDone += new EventHandler(OnServicesModuleDone);
        }

        /// <summary>
        /// The explicit implementation keeps the view's EventHandler event apart from the base
        /// event of the same name, which has another delegate type. Handlers added here are called
        /// only from OnServicesListChanged.
        /// </summary>
        event EventHandler FormStartupServices.IController.ServicesListChanged
        {
            add { _servicesListChanged += value; }
            remove { _servicesListChanged -= value; }
        }

        public void ExitToOS()
        {
            Application.Exit();
        }

        private void OnServicesModuleDone(object sender, EventArgs e)
        {
            StartupNextModule();
        }

        private void OnServicesListChanged(Velneto.PM.Views.MainScreen.IServiceInfo si)
        {
            // Copying the delegate before the null check keeps a handler removed between the check
            // and the call from causing a null invocation.
            EventHandler handler = _servicesListChanged;
            if (handler != null)
                handler(this, new ServiceInfoEventArgs(si));
        }

        /// <summary>
        /// The view casts the EventArgs back to IServiceInfo and uses ToString() as the row text,
        /// so every member passes straight through to the wrapped PM object.
        /// </summary>
        private class ServiceInfoEventArgs : EventArgs, FormStartupServices.IServiceInfo
        {
            private readonly Velneto.PM.Views.MainScreen.IServiceInfo _info;

            public ServiceInfoEventArgs(Velneto.PM.Views.MainScreen.IServiceInfo info)
            {
                _info = info;
            }

            public string ServiceName { get { return _info.ServiceName; } }
            public int PercentDone { get { return _info.PercentDone; } }
            public bool LaunchSuccessful { get { return _info.LaunchSuccessful; } }

            public override string ToString()
            {
                return _info.ToString();
            }
        }
    }
}
