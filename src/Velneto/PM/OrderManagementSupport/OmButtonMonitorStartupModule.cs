/*
 * Initialises the OmButtonMonitor singleton, then starts a second startup module that it loads by
 * type name, and reports the outcome through the StartupProgress and StartupDone events.
 * StartStartup runs these steps in order. If Init throws, the second module is not started and
 * both events report failure. A failure while loading or running the second module is only logged,
 * so it never turns the overall result into failure.
 */
using System;
using System.Collections;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.OrderManagementSupport
{
    public class OmButtonMonitorStartupModule : IParameterizedStartupModule
    {
        public OmButtonMonitorStartupModule()
        {
            try
            {
                GetLoggingHelper.LogInfo("Constructor");
            }
            catch (Exception)
            {
                // nothing we can do
            }
        }

        #region IParameterizedStartupModule Members

        public Hashtable StartupParameters
        {
            // Values passed in by the host are ignored.
            set { }
        }

        #endregion

        #region IStartupModule Members

        public event StartupProgress StartupProgress;
        public event StartupDone StartupDone;

        public void StartStartup()
        {
            // Starts as null so the catch block can tell whether creating the logger is what
            // failed.
            LoggingHelper logger = null;
            try
            {
                logger = GetLoggingHelper;
                logger.LogInfo("StartStartup");
                OmButtonMonitor sm = OmButtonMonitor.Instance;
                sm.Init();
                StartupMoreStuff();
                logger.LogInfo("Success");
                RaiseStartupProgress(100, "Service.OmButtonMonitor", true);
                RaiseStartupDone(true);
            }
            catch (Exception ex)
            {
                if (logger != null)
                    logger.LogErr("Error in StartStartup(): {0}", ex.ToString());
                RaiseStartupProgress(100, "Service.OmButtonMonitor", false);
                RaiseStartupDone(false);
            }
        }

        #endregion

        #region private Implementation

        private void RaiseStartupProgress(int percent, string phase, bool phaseSuccessful)
        {
            // Raises the event only when a handler is subscribed, so startup also runs with no
            // listeners.
            if (StartupProgress != null)
                StartupProgress(percent, phase, phaseSuccessful);
        }

        private void RaiseStartupDone(bool success)
        {
            if (StartupDone != null)
                StartupDone(success);
        }
        private void StartupMoreStuff()
        {
            try
            {
                const string c_strFullPort = "Velneto.PM.Views.Setup.PrintAtStoreSetup.StartupModule, Velneto.PM.Views.Setup.PrintAtStoreSetup, Version=1.0.0.0,Culture=neutral,PublicKeyToken=null";
                // Type.GetType returns null when the type or its assembly can't be found.
                // CreateInstance then throws, and the catch below logs it.
                Type paType = Type.GetType(c_strFullPort);
                IStartupModule paPort = (IStartupModule)Activator.CreateInstance(paType);
                paPort.StartStartup();
            }
            catch (Exception e)
            {
                GetLoggingHelper.LogErr("StartupMoreStuff: {0}", e.ToString());
            }
        }

        private LoggingHelper GetLoggingHelper
        {
            // Builds a new LoggingHelper on every read, so each use gets its own instance.
            get { return new LoggingHelper("OmButtonMonitorStartupModule"); }
        }
        #endregion
    }

}
