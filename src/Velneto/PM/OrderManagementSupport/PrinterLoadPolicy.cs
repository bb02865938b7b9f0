/*
 * When enabled in configuration, chooses among the physical printers mapped to the "305LP" logical
 * printer the one with no alarm and the lowest remaining-media percentage, sets it to accept jobs
 * and sets every other mapped printer to refuse them. Alarmed printers are found from
 * OmAlarmMonitor entries whose key starts with "12-". The hop manager comes from
 * PermanentServices, or from a new EpxHopErrorHandlerClass if the service lookup returns null. Any
 * exception during enforcement is logged and not rethrown.
 */
using System.Collections.Generic;
using ALARMOBJECTSLib;
using EPXHOPMANAGERLib;
using Velneto.PM.OrderManagementSupport;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.PermanentServices;
using Velneto.RetailPlatform.SensorDevice;
using System;

namespace Velneto.PM.OrderManagementSupport {

    public class PrinterLoadPolicy {
        private static LoggingHelper _logger;
        private static bool? _isEnabled;

        public static void EnforcePolicy() {
            if (IsEnabled) {
                try {
                    IEpxHopErrorHandler hopMgr = GetEpxHopMgr();
                    IEpxLPInfo2 lpInfoHopMgr = hopMgr as IEpxLPInfo2;
                    string[] ppNames = (string[])lpInfoHopMgr.GetPPNamesForLP("305LP");

                    List<string> otherPrinters = new List<string>();
                    string candidate = null;
                    // Starts above 100 so that the first eligible printer reporting a value from 0
                    // to 100 becomes the candidate.
                    int candidateRemainingPercent = 101;
                    System.Collections.Hashtable al = OmAlarmMonitor.Instance.AlarmList;
                    List<string> alarmedPrinters = new List<string>();
                    // Builds a distinct list of alarm source names; only keys beginning "12-" are
                    // considered.
                    foreach (string k in al.Keys) {
                        if (k.StartsWith("12-")) {
                            string printer = OmAlarmMonitor.Instance.AlarmSourcename((IEpxAlarm)al[k]);
                            if (!alarmedPrinters.Contains(printer)) {
                                alarmedPrinters.Add(printer);
                            }
                        }
                    }

                    foreach (string s in ppNames) {
                        // A missing setting reads as 0, so such a printer counts as the emptiest
                        // and wins unless alarmed.
                        int remainingPercent = Cfg.GetInt("EpxHopMgr\\LowMediaWarning\\" + s, "RemainingPercentage", 0);
                        Logger.LogInfo("EnforcePolicy: {0} alarmed={2} %rem={1}", s, remainingPercent, alarmedPrinters.Contains(s));
                        // Example: A at 40 and B at 20 unalarmed, C alarmed at 10; A becomes
                        // candidate, B replaces it and A moves to the disable list, C is disabled,
                        // B is enabled. Equal percentages do not replace the candidate, so the
                        // earlier printer wins; negative values are never chosen.
                        if (!alarmedPrinters.Contains(s) && remainingPercent >= 0 && remainingPercent < candidateRemainingPercent) {
                            candidateRemainingPercent = remainingPercent;
                            if (candidate != null) { otherPrinters.Add(candidate); }
                            candidate = s;
                        } else {
                            otherPrinters.Add(s);
                        }
                    }
                    // With no candidate, no printer's accepting state is changed, including the
                    // ones in otherPrinters.
                    if (candidate == null) {
                        Logger.LogWarn("EnforcePolicy: no printer to enable");
                    } else {
                        Logger.LogInfo("EnforcePolicy: enabling {0}", candidate);
                        IEpxPhysicalPrinterControl pppc = hopMgr as IEpxPhysicalPrinterControl;
                        pppc.SetAcceptingJobs(candidate, true);
                        foreach (string s in otherPrinters) {
                            Logger.LogInfo("EnforcePolicy: disabling {0}", s);
                            pppc.SetAcceptingJobs(s, false);
                        }
                    }
                } catch (Exception ex) {
                    Logger.LogErr("EnforcePolicy: {0}", ex.ToString());
                }
            }
        }

        /// <summary>
        /// The finally block only substitutes a new instance when the lookup yields null; if the
        /// lookup throws, the block still runs but the exception then propagates to EnforcePolicy's
        /// catch.
        /// </summary>
        private static IEpxHopErrorHandler GetEpxHopMgr() {
            IEpxHopErrorHandler hopMgr = null;

            try {
                hopMgr = (IEpxHopErrorHandler)PermanentServices.GetService("EpxHOPMgr");
            } finally {
                if (hopMgr == null) {
                    Logger.LogWarn("Could not get EpxHOPMgr from PermanentServices, trying to instantiate EpxHopErrorHandlerClass ...");
                    hopMgr = new EpxHopErrorHandlerClass();

                    if (hopMgr == null) {
                        Logger.LogErr("Error could not instantiate EpxHopErrorHandlerClass");
                    }
                }
            }
            return hopMgr;
        }

        private static bool IsEnabled {
            get {
                // Read once and cached in a static field, so later changes to the setting are not
                // seen by this class.
                if (!_isEnabled.HasValue) {
                    _isEnabled = Cfg.GetBool("OrderManSettingsPrivate\\PrinterLoadPolicy", "Enabled", false);
                }
                return _isEnabled.Value;
            }
        }

        private static LoggingHelper Logger {
            get {
                if (_logger == null) {
                    _logger = new LoggingHelper("PrinterLoadPolicy");
                }
                return _logger;
            }
        }
    }

}
