/*
 * Wraps a Windows service controller for one named service so callers get a status string instead
 * of an exception. Start first stops the service if it is already running, using a 8000 ms wait,
 * so the new start argument always takes effect. It then starts a stopped service and waits up to
 * 800 ms for it to run. Both methods return the refreshed status name, any caught exception's
 * message, or an empty string when the service was in neither expected state.
 */
using System;
using System.ServiceProcess;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Instructions
{
    public class AirPrintServiceHelper
    {
        LoggingHelper _logger;
        private ServiceController _service;
        /// <summary>
        /// Start waits this long for Running. A restart's stop waits ten times as long (8000 ms).
        /// </summary>
        private readonly int timeoutMs = 800;

        public AirPrintServiceHelper(string serviceName = "KPDFPrint service")
        {
            _logger = new LoggingHelper("AirPrintServiceHelper");
            _service = new ServiceController(serviceName);
        }

        public string Start(string arg = "")
        {
            string rv = "";
            try
            {
                _logger.LogInfo("APSH Start: "+_service.ServiceName+" in "+arg+" mode");
                if (_service.Status == ServiceControllerStatus.Running)
                {
                    _logger.LogWarn("APSH service already running - stop/start to make sure mode is correct.");
                    // Passes 8000 ms. Stop's own parameter shadows this field, so the field's 800
                    // is not used there.
                    string retstr = Stop(timeoutMs * 10);
                    _logger.LogInfo("APSH Stop resulted in: \"" + retstr + "\"");
                    rv = retstr;
                }
                if (_service.Status == ServiceControllerStatus.Stopped)
                {
                    // The mode is always passed as the single start argument, even when it is
                    // empty.
                    _service.Start(new string[] { arg });
                    // If the service does not reach Running in time, WaitForStatus throws a
                    // timeout exception, and the catch below returns its message.
                    _service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromMilliseconds(timeoutMs));
                    // Re-reads the status so the returned string reflects the service's state now,
                    // not a cached value.
                    _service.Refresh();
                    rv = _service.Status.ToString();
                }
            }
            catch (Exception ex)
            {
                rv = ex.Message;
                _logger.LogErr("Start: exception: " + rv);
            }
            return rv;
        }

        public string Stop(int timeoutMs = 800)
        {
            string rv = "";
            try
            {
                _logger.LogInfo("APSH Stop: "+_service.ServiceName);
                // Any state other than Running, including StopPending, leaves the service alone
                // and returns an empty string.
                if (_service.Status == ServiceControllerStatus.Running)
                {
                    _service.Stop();
                    _service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMilliseconds(timeoutMs));
                    _service.Refresh();
                    rv = _service.Status.ToString();
                }
            }
            catch (Exception ex)
            {
                rv = ex.Message;
                _logger.LogErr("Stop: exception: " + rv);
            }
            return rv;
        }

    }
 }
