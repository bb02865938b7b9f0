using System;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Setup.PrintAtStoreSetup
{
    /// <summary>
    /// What the Print-at-Store (online order intake, OIA) side does when the kiosk shuts down on its own
    /// schedule. PrepForShutdown runs it in the Task Scheduler's context, one thread, before Windows goes down.
    /// The Print-at-Store module itself is not in this code base: the handler logs the event.
    /// </summary>
    public class OIAAutoShutdown
    {
        private const string LOG_SOURCE = "OIAAutoShutdown";

        private static readonly OIAAutoShutdown _instance = new OIAAutoShutdown();

        public static OIAAutoShutdown Instance
        {
            get { return _instance; }
        }

        private OIAAutoShutdown()
        {
        }

        /// <summary>
        /// Handles the auto-shutdown event (the signature of an EventHandler, so it can be wired to one).
        /// </summary>
        public void HandleShutdownEvent(object sender, EventArgs e)
        {
            new LoggingHelper(LOG_SOURCE).LogInfo("HandleShutdownEvent: kiosk shutting down at {0}", DateTime.Now);
        }
    }
}
