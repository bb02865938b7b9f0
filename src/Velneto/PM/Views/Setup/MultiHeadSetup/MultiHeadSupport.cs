/*
 * Gives the multi-head setup screens one shared helper. It checks whether another machine answers,
 * looks for a connected printer, reads the host and receipt settings, sorts slot numbers into
 * satellite or not, and shows a message dialog. The single instance is built on the first read of
 * Sup, and its constructor creates the logger that the other methods write to. Reachability is
 * tested in two ways: by running ping.exe and scanning its text output, or through a KioskPing
 * object. Exceptions in the ping, printer and receipt checks are caught and logged rather than
 * passed to the caller.
 */
using System;
using Velneto.PM.AppObjects;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.GenericPrinter;
using Velneto.RetailPlatform.Device;
using Velneto.PM.KioskPing;


namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
    public class MultiHeadSupport
    {
         // Singleton instance
        LoggingHelper _logger;
        private static MultiHeadSupport _sup;
        private MultiHeadSupport()
        {
            _logger = new LoggingHelper("MultiHeadSupport");
        }

        public static MultiHeadSupport Sup
        {
            get
            {
                
                // The instance is created on first access, and every later read returns that same
                // object.
                if (_sup == null)
                {
                    _sup = new MultiHeadSupport();
                }
                return _sup;
            }
        }
        /// <summary>
        /// Runs ping.exe with two echo requests. bConnection is true only when the output contains
        /// "TTL=" in any case, which is where ping reports a reply. A refused name or a start that
        /// returns false leaves bConnection false.
        /// </summary>
        public void AttemptPing(string strComputerName, out bool bConnection)
        {
            bConnection = false;
            try
            {
                _logger.LogInfo("AttemptPing " + strComputerName);
                // A name that ping could read as a switch, or that carries whitespace or shell
                // characters, is refused before it reaches the command line.
                if (!IsSafeHostName(strComputerName))
                {
                    _logger.LogInfo("AttemptPing " + strComputerName + " returning " + bConnection);
                    return;
                }
                // create a process
                System.Diagnostics.Process ping = new System.Diagnostics.Process();
                // tell it what program to run
                System.Diagnostics.ProcessStartInfo pInfo = new System.Diagnostics.ProcessStartInfo("ping.exe"," -n 2 "+ strComputerName);
                // use these streams so you can read the output   
                pInfo.UseShellExecute = false;
                // Redirecting output requires UseShellExecute to be false, and it lets the reply
                // text be read below.
                pInfo.RedirectStandardOutput = true;
                // dont display a windows
                pInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Maximized;
                pInfo.CreateNoWindow = true;
                // now that our process info is setup, set the process to use it
                ping.StartInfo = pInfo;
                if (ping.Start())
                {
                    // start it up
                    System.IO.StreamReader reader = ping.StandardOutput;
                    // ReadToEnd returns only once ping closes its output, so this call blocks for
                    // the whole ping run.
                    string output = reader.ReadToEnd();
                    ping.Dispose();

                    // Example: a line such as "Reply from host: bytes=32 time<1ms TTL=128" gives
                    // true, while output of only "Request timed out." gives false.
                    if (output.IndexOf("TTL=", StringComparison.OrdinalIgnoreCase) == -1)
                    {
                        bConnection = false;
                    }
                    else
                    {
                        bConnection = true;
                    }
                }
                _logger.LogInfo("AttemptPing " + strComputerName + " returning " + bConnection);
            }
            catch (Exception ex)
            {
                _logger.LogInfo("MultiHeadSupport - {0}", "AttemptPing", ex.Message);
            }
        }

        /// <summary>
        /// Rejects null or empty names, names starting with '-' or '/', and names containing any
        /// listed whitespace, quote or redirection character. Any other character passes.
        /// </summary>
        private static bool IsSafeHostName(string hostName)
        {
            if (string.IsNullOrEmpty(hostName))
            {
                return false;
            }
            if (hostName.StartsWith("-") || hostName.StartsWith("/"))
            {
                return false;
            }
            return hostName.IndexOfAny(new char[] { ' ', '\t', '\r', '\n', '"', '&', '|', '<', '>', '^' }) == -1;
        }

        /// <summary>
        /// Hands the name to KioskPing.PingHost and copies its IsConnection result. The name is not
        /// checked here, and the log lines reuse the "AttemptPing" text.
        /// </summary>
        public void AttemptKioskPing(string strComputerName, out bool bConnection)
        {
            Velneto.PM.KioskPing.KioskPing pingObj = new Velneto.PM.KioskPing.KioskPing();
            bConnection = false;
            try
            {
                _logger.LogInfo("AttemptPing " + strComputerName);
                pingObj.PingHost(strComputerName);
                bConnection = pingObj.IsConnection;
                _logger.LogInfo("AttemptPing " + strComputerName + " returning " + bConnection);
            }
            catch (Exception ex)
            {
                _logger.LogInfo("MultiHeadSupport - {0}", "AttemptPing", ex.Message);
            }
        }
        /// <summary>
        /// Returns true as soon as one GenericPrinter device that is an IHopPrinter reports it is
        /// connected. Devices of another type are skipped. No devices, none connected, or an
        /// exception all give false.
        /// </summary>
        public bool FindAnyPrinter()
        {
            try
            {
                IDevice[] media = DeviceManager.Instance.GetDevices(typeof(GenericPrinter));
                if (media.Length < 1)
                {
                    return false;
                }
                for (int i = 0; i < media.Length; i++)
                {
                    IHopPrinter device = media[i] as IHopPrinter;
                    if (device != null && device.IsConnected)
                    {
                        return true;
                    }
                }

                // no connections of media were found so let's return false
                return false;
            }
            catch (Exception ecx)
            {
                _logger.LogInfo("MultiHeadSupport - {0}", "FindAnyPrinter", ecx.Message);
                return false;
            }
        }
        public bool CanIBeAHost()
        {
            return MultiHeadSettingHelper.Instance.CanIBeAHost();
        }

        public bool IsReceiptPrintTurnOn()
        {
            try
            {
                return ReceiptSettingHelper.PrinterEnabled;
            }
            catch (Exception ex)
            {
                _logger.LogInfo("MultiHeadSupport - {0}", "IsReceiptPrintTurnOn", ex.Message);
                return false;
            }
        }
        public bool IsSatellite(uint slotNumber)
        {
            // The slot must lie in the inclusive range from MinSatelliteSlotNumber to
            // MaxSlotNumber and must not be the host slot. Example: with min 2, max 4 and host 3,
            // slots 2 and 4 give true, while 1, 3 and 5 give false.
            if (slotNumber >= MultiHeadSettingHelper.Instance.MinSatelliteSlotNumber
                && slotNumber <= MultiHeadSettingHelper.Instance.MaxSlotNumber
                && slotNumber != MultiHeadSettingHelper.Instance.HostSlotNumber)
            {
                return true;
            }
            return false;
        }

        //#12163
        public bool ShowErrorMsg(MsgDlgYesNo type, string msgDBkey, string bgDBKey)
        {
            // Picks comma-separated label and button keys for the requested button set. Any value
            // not listed falls back to the Yes,No pair.
            String strMsg = "", strbg = "";
            switch (type)
            {
                case MsgDlgYesNo.ID_ALL:
                    strMsg = "Common.Yes,Common.No";
                    strbg = "Dialog.Button.Yes,Dialog.Button.No";
                    break;
                case MsgDlgYesNo.ID_YES:
                    strMsg = "Common.Yes";
                    strbg = "Dialog.Button.Yes";
                    break;
                case MsgDlgYesNo.ID_NO:
                    strMsg = "Common.No";
                    strbg = "Dialog.Button.No";
                    break;
                case MsgDlgYesNo.ID_OK:
                    strMsg = "Common.OK";
                    strbg = "Dialog.Button.OK";
                    break;
                default:
                    strMsg = "Common.Yes,Common.No";
                    strbg = "Dialog.Button.Yes,Dialog.Button.No";
                    break;
            }
            KioskMessageBox dlgbox = new KioskMessageBox();
            dlgbox.TextColor = System.Drawing.Color.White;
            dlgbox.LabelDatabaseKeys = strMsg;
            dlgbox.ButtonDatabaseKeys = strbg;
            dlgbox.MessageDatabaseKey = msgDBkey;
            dlgbox.BackgroundDatabaseKey = bgDBKey;
            // ShowDialog blocks until the dialog closes, so ButtonPressed is read only after the
            // user has chosen.
            dlgbox.ShowDialog();
            // Only button 1 gives false. Every other pressed value, including 0, gives true.
            if (dlgbox.ButtonPressed == 1)
            {
               return false;
            }
            return true;
        }
    }
}
