/*
 * Drives the browser control of the order release screen for the form that hosts it, and relays
 * lifecycle calls to the controller. On activation it hooks the browser's credential request to
 * the controller once. It then runs the controller's activation in a separate task and loads the
 * controller's start URL back on the calling synchronization context. Reload and Close forward to
 * the browser and the controller respectively.
 */
using Velneto.RetailPlatform.Gui.Web;
using Velneto.RetailPlatform.Logging;
using System.Threading.Tasks;

namespace Velneto.SOLROTIA.KioskMarketplace
{
    /// <summary>
    /// This is information common to the Windows form and the control that are the Order Release
    /// user interface.
    /// </summary>
    public class OrderReleaseFormCommon : IViewLifecycle
    {
        private ILoggingHelper _log;
        /// <summary>
        /// Guards against subscribing the credential handler again each time the view is
        /// reactivated.
        /// </summary>
        private bool _browserEventsConnected = false;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="browser"></param>
        /// <param name="controller"></param>
        public OrderReleaseFormCommon(IWebControl browser, IOrderReleaseController controller)
        {
            Browser = browser;
            Controller = controller;
        }

        private ILoggingHelper Log
        {
            get
            {
                if (_log == null)
                    _log = new LoggingHelper("OrderReleaseFormCommon");
                return _log;
            }
        }

        private IWebControl Browser { get; set; }
        private IOrderReleaseController Controller { get; set; }
        
        protected void ControllerReady()
        {
            Log.LogDebug("ControllerReady()");
            // Reading InitUrl builds the address from configuration on every call.
            Browser.BeginShow(Controller.InitUrl);
        }

        /// <summary>
        /// Reloads the web page in the browser
        /// </summary>
        public void Reload()
        {
            Log.LogDebug("Reload()");
            Browser.Reload(false);
        }

        /// <summary>
        /// Called to close/navigate away to the next screen
        /// </summary>
        public void Close()
        {
            Log.LogDebug("Close()");
            Controller.Close();
        }

        #region Methods implementing IViewLifecycle
        public void ViewInitialize()
        {
            if (Controller is IViewLifecycle)
                ((IViewLifecycle)Controller).ViewInitialize();
        }

        public void ViewActivated()
        {
            // Browsers that do not implement IWebControlAuthentication receive no credential
            // handler.
            if(Browser is IWebControlAuthentication && !_browserEventsConnected)
            {
                _browserEventsConnected = true;
                ((IWebControlAuthentication)Browser).AuthenticationCredentialsRequested +=
                    (object sender, WebControlAuthenticationEventArgs e) =>
                    {
                        Log.LogDebug("ViewActivated - authentication credentials requested.");
                        Controller.AuthenticationCredentialsRequestedHandler(e);
                    };
            }

            // The controller's ViewActivated runs in a task, and the continuation runs on the
            // captured synchronization context. This must therefore be called where one exists,
            // such as the UI thread, and the continuation runs even if activation threw. Without
            // an IViewLifecycle controller, the page is never loaded from here.
            if (Controller is IViewLifecycle)
                Task.Factory.StartNew(() => ((IViewLifecycle)Controller).ViewActivated())
                .ContinueWith(
                (Task t)=>
                {
                    ControllerReady();
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public void ViewRemoved()
        {
            if (Controller is IViewLifecycle)
                ((IViewLifecycle)Controller).ViewRemoved();
        }
        #endregion
    }
}
