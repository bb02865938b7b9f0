/*
 * Pushes shared settings into Flash movies and resolves multimedia tags using console-specific
 * suffixes. SetFlashVars writes the language, branding, printer availability and card reader flags
 * into a player as string variables. GetMultiMedia reads a comma-separated suffix list for the
 * current console, tries each suffixed tag in order, then the bare tag. Both static methods log
 * through one lazily created logger.
 */
using System;
using AxShockwaveFlashObjects;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.FileCaptureDevice;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.AppObjects {
    public class FlashVars {
        protected const string ConfigSet = "SystemModelHelper"; 
        protected const string MMLookupKey = "Multimedia Lookups";
        /// <summary>
        /// Shared by every call through the Logger property, which creates it on first use.
        /// </summary>
        private static ILoggingHelper  _logger;
        public FlashVars() {
        }

        /// <summary>
        /// This routine needs to set all common flash vars for flash movies
        /// running in the PM profile.
        /// </summary>
        /// <param name="player">The flash movie being initialized</param>
        public static void SetFlashVars(AxShockwaveFlash player) {
            player.SetVariable("CurrentLanguage", Languages.Current);

            string branding = UserModeSettings.IsEnabled("UM_KPT_BRANDING_ENABLED") ? "KPT" : "None";
            player.SetVariable("Branding", branding);            
            
            player.SetVariable("ThermalPrinterAvailable", EnablerManager.IsDeviceEnabled("AnyThermalPrinter") ? "1" : "0");
            // These starting values are what gets reported if any device query below throws, so
            // the smart media flag reports "1" on failure.
            bool XDReaderIsPresent = false;
            bool DuoIsPresent = false;
            bool SmartMediaIsPresent = true;
			try
			{
			    // A missing device or one of another type throws here, and the empty catch leaves
			    // the starting values in place.
			    var ccd = (ICameraCardCaptureDevice)DeviceManager.Instance.GetDevice("CAMERACARDREADERDEVICE");
                XDReaderIsPresent = ccd.IsReaderTypePresent(ReaderType.FCD_READERTYPE_PCCARD);
                // Either the bomb or the microbomb reader type counts as a duo reader.
                if(ccd.IsReaderTypePresent(ReaderType.FCD_READERTYPE_BOMB) || ccd.IsReaderTypePresent(ReaderType.FCD_READERTYPE_MICROBOMB))
                {
                    DuoIsPresent = true;
                }
                SmartMediaIsPresent = Sysver.HasSmartMedia;
			}
			catch(Exception)
			{
			}
            // Flash receives each flag as the string "1" or "0", not as a boolean.
            player.SetVariable("xDReader", XDReaderIsPresent ? "1" : "0");
            player.SetVariable("duoreader", DuoIsPresent ? "1" : "0");
            player.SetVariable("smReader", SmartMediaIsPresent ? "1" : "0");
        }

        public static string GetMultiMedia(IMediaSupport mm, string name) {
            string result = "";
            bool fallThrough = false;
            string console = Sysver.Console;
            string suffix = Cfg.GetString(ConfigSet + "\\" + MMLookupKey, console, "_FLASH");
            // Order matters because the first suffix that resolves wins.
            string[] suffixes = suffix.Split(',');

            Logger.LogDebug("GetMultiMedia tag={0} console={1} suffixes={2}", name, console, suffix);

            // look for each suffix first 
            for (int i = 0; i < suffixes.Length; i++) {
                string suffixedName = name + suffixes[i];
                result = mm.GetMultiMedia(suffixedName);
                Logger.LogDebug("GetMultiMedia lookup tag={0} value={1}", suffixedName, result);

                // A lookup that returns the requested tag unchanged is treated as not found.
                if (result != suffixedName) {
                    // found it, break loop
                    fallThrough = true;
                    break;
                }
            }

            // With suffixes "_A,_B" and name "Intro", the tags tried are "Intro_A", then
            // "Intro_B", then "Intro", which is returned even if unresolved.
            if (!fallThrough) {
                // OK, fall back to what they asked for
                result = mm.GetMultiMedia(name);
                Logger.LogDebug("GetMultiMedia exhausted suffix list for tag={0}, returning {1}", name, result);
            }

            Logger.LogInfo("GetMultiMedia tag={0} returning value={1}", name, result);
            return result;
        }

        protected static ILoggingHelper Logger {
            get {
                if( _logger == null) {
                    // The logger is named after the class, "FlashVars".
                    _logger = new LoggingHelper(typeof(FlashVars).Name);
                }
                return _logger;
            }
        }
    }
}
