/*
 * Works out which print sizes (4R, 6R, 10R, 12R) the healthy, enabled thermal printers can
 * produce, using each printer's maximum height as reported by the destination manager. The four
 * query methods run the scan on first use and then return a cached flag. Each scan clears all
 * flags, walks every registered printer device and sets flags from that printer's height. Flags
 * add up across printers, so a size counts as supported if any qualifying printer supports it.
 * GetLogicalPrinter is separate and maps a device name to its logical printer name.
 */
using System;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.DeviceManager;

namespace Velneto.DPS.AppObjects
{
    public class DestinationInfoHelper
    {
        /// <summary>
        /// Each flag is cleared at the start of a scan and set once any qualifying printer's height
        /// maps to that size.
        /// </summary>
        private bool bDestinationMaxCapabilites4R  = false;
        private bool bDestinationMaxCapabilites6R  = false;
        private bool bDestinationMaxCapabilites10R = false;
        private bool bDestinationMaxCapabilites12R = false;
        private const string _LOGGING_CLASS  = "DestinationInfoHelper";
        private const string _LOGGING_SOURCE = "DPSDestinationInfoHelper";

        private LoggingHelper _logger;

        /// <summary>
        /// Becomes true only when a scan finishes without an exception. Until then, every query
        /// method starts a new scan.
        /// </summary>
        private bool _initialized;

        public DestinationInfoHelper()
        {
            _initialized = false;
            _logger = new LoggingHelper(_LOGGING_SOURCE);

            // Reads an optional log level for this source from the DPSLogLevels section.
            // Enum.Parse ignores case but throws on an unknown name, and that exception leaves the
            // constructor.
            if (Velneto.RetailPlatform.Config.Cfg.ValueExists("DPSLogLevels", _LOGGING_SOURCE))
            {
                string severityStr = Velneto.RetailPlatform.Config.Cfg.GetString(
                                                                               "DPSLogLevels",
                                                                               _LOGGING_SOURCE);
                EventSeverity severity = (EventSeverity)Enum.Parse(typeof(EventSeverity), severityStr, true);
                GlobalEventLogger.GlobalLogger.SetLogLevelForSource(_LOGGING_SOURCE, severity);
            }
        }

        /// <summary>
        /// Method GetProductInfoDestinationHas4R
        /// </summary>
        /// <returns></returns>
        public bool GetProductInfoDestinationHas4R()
        {
            // This lazy scan works the same way in all four query methods. If the scan fails, the
            // method returns whatever flags were set before the failure, and the next call tries
            // again.
            if (! _initialized)
            {
                GetDestinationMaxCapabilites();
            }

            return (bDestinationMaxCapabilites4R);
        }

        /// <summary>
        /// Method GetProductInfoDestinationHas6R
        /// </summary>
        /// <returns></returns>
        public bool GetProductInfoDestinationHas6R()
        {
            if (!_initialized)
            {
                GetDestinationMaxCapabilites();
            }
            return (bDestinationMaxCapabilites6R);
        }

        /// <summary>
        /// GetProductInfoDestinationHas10R
        /// </summary>
        /// <returns></returns>
        public bool GetProductInfoDestinationHas10R()
        {
            if (!_initialized)
            {
                GetDestinationMaxCapabilites();
            }
            return (bDestinationMaxCapabilites10R);
        }

        /// <summary>
        /// GetProductInfoDestinationHas12R
        /// </summary>
        /// <returns></returns>
        public bool GetProductInfoDestinationHas12R()
        {
            if (!_initialized)
            {
                GetDestinationMaxCapabilites();
            }
            return (bDestinationMaxCapabilites12R);
        }

        /// <summary>
        /// GetDestinationMaxCapabilites
        /// </summary>
        public void GetDestinationMaxCapabilites()
        {
             double wMaxSize = 0;
             double hMaxSize = 0;

            try
            {
                // Clearing the flags first makes a rescan reflect only the devices present now.
                bDestinationMaxCapabilites4R  = false;
                bDestinationMaxCapabilites6R  = false;
                bDestinationMaxCapabilites10R = false;
                bDestinationMaxCapabilites12R = false;
                IDevice[] printerlist = DeviceManager.Instance.GetDevices(typeof(IHopPrinter));
                for (int i = 0; i < printerlist.Length; i++)
                {
                    string printerName = ((IHopPrinter)printerlist[i]).LogicalPrinterName;
                    // A printer that is enabled but unhealthy also falls to the "NOT enabled" log
                    // line below.
                    if (printerlist[i].DeviceHealthy && DestinationMgr.Mgr.IsEnabledThermalDestination(printerName))
                    {
                        // The width is only logged; only the height decides the size.
                        DestinationMgr.Mgr.DestinationMaxCapabilites(printerName, out wMaxSize, out hMaxSize);
                        _logger.LogInfo("Max size for destination {0} is W={1} H={2}", printerName, wMaxSize, hMaxSize);

                        // The cast truncates toward zero, so a height of 8.5 becomes 8 and sets
                        // both 6R and 4R, and 11.9 becomes 11 and sets 10R.
                        switch((int)hMaxSize)
                        {
                        case 4:         // 4R
                            {
                                bDestinationMaxCapabilites4R  = true;
                                break;
                            }
                        // A height of 8 also reports 4R, because that printer supports both sizes.
                        case 8:         // 6R(driver) but 6B(GUI)
                        {
                            bDestinationMaxCapabilites6R  = true;
                            bDestinationMaxCapabilites4R  = true;

                            break;
                        }
                        case 9:         // Print driver don't know about 6R(GUI) and 6B printers, use width - 4R print dimensions for a 6R request
                            {
                                bDestinationMaxCapabilites6R = true;
                                break;
                            }
                        case 10:        // 10R
                            {
                                bDestinationMaxCapabilites10R = true;
                                break;
                            }
                        case 11:        // Print driver don't know about 12R requests, use width - 10R print dimensions for any 12R request
                            {
                                bDestinationMaxCapabilites10R = true;
                                break;
                            }
                        // A height of 12 also reports 10R.
                        case 12:        // 12R
                            {
                                bDestinationMaxCapabilites12R = true;
                                bDestinationMaxCapabilites10R = true;
                                break;
                            }

                        // Any other height sets no flag, so that printer adds no sizes.
                        default:        // Unknown
                            {
                                _logger.LogWarn("Unknown size for destination {0} size={1}.", printerName, hMaxSize);
                                break;
                            }
                        }
                    }
                    else
                    {
                        _logger.LogInfo("Thermal destination {0} is NOT enabled.", printerName);
                    }
                }

                // This line is skipped if any device call above throws.
                _initialized = true;
            }
            catch(Exception e)
            {
                // The exception is logged and swallowed, so callers see only the flags set so far.
                _logger.LogErr("An error occurred while getting the max capabilities. {0}", e.ToString());
            }
        }

        /// <summary>
        /// GetLogicalPrinter
        /// </summary>
        /// <param name="deviceName"></param>
        /// <returns></returns>
        public string GetLogicalPrinter(string deviceName)
        {
            // Returns null if the lookup throws, or if the device is not an IHopPrinter and the
            // cast throws; the error is logged first.
            string printer = null;
            try
            {
                IDevice device = DeviceManager.Instance.GetDevice(deviceName);
                printer = ((IHopPrinter)device).LogicalPrinterName;
            }
            catch(Exception e)
            {
                _logger.LogErr("error occurred in GetLogicalPrinter. {0}", e.ToString());
            }
            return printer;
        }
    }
}
