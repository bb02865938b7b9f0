using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.RpCommonCode
{
    public class PrintRenditionCfgHelper
    {
        #region Public

        // Some structures read in this data frequently.  This is a convenience method for grabbing
        // only the data that applies to a specific printer's configuration.
        public string GetRegKeyForDonorCode(string donorSubfolder, long donorCode)
        {
            EPXCONFIGLib.IEpxConfig configClass = null;
            string retKey = null;
            bool needRelease = false;

            try
            {
                if (string.IsNullOrEmpty(donorSubfolder))
                {
                    Logging.LoggingHelper log = new Logging.LoggingHelper("RpCommonCode");
                    log.LogWarn("PrintRenditionCfgHelper.GetRegKeyForDonorCode was called with a null or empty donorSubfolder, so it's a no-op");
                    return retKey;
                }
                
                needRelease = GetConfigClass(ref configClass);

                string cfgKey = string.Format("\\ProductRenditions\\EpxPrintRendition\\PrinterDonorCodeMap\\{0}\\{1}", donorSubfolder, donorCode.ToString());
                object cfgActualValue = configClass.GetValue(cfgKey);

                if (null != cfgActualValue)
                {
                    retKey = (string)cfgActualValue;
                }
            }
            catch (COMException ce)
            {
                // This exception gets thrown if:
                //
                // 1)  You are using this code to read config for a printer that doesn't exist.  i.e., it's not in the mapping file.
                // 2)  You have slightly misspelled the name of the PrintRendition
                //
                // No Need to log or handle this error.  That's up to the caller to Log, use ConfigCenter for printer info, or create a PrinterComm
                // with this information that will know how to fail to open.  
                if (ce.ErrorCode != E_HANDLE_HRESULT)
                {
                    Logging.LoggingHelper log = new Logging.LoggingHelper("RpCommonCode");
                    log.LogErr("COM Exception caught in PrintRenditionCfgHelper.GetRegKeyForDonorCode({0},{1}): {2}", string.IsNullOrEmpty(donorSubfolder) ? "NULL" : donorSubfolder, donorCode.ToString(), ce.ToString());
                }
            }
            catch (Exception ex)
            {
                Logging.LoggingHelper log = new Logging.LoggingHelper("RpCommonCode");
                log.LogErr("Exception caught in PrintRenditionCfgHelper.GetRegKeyForDonorCode({0},{1}): {2}", string.IsNullOrEmpty(donorSubfolder) ? "NULL" : donorSubfolder, donorCode.ToString(), ex.ToString());
            }
            finally
            {
                if (null != configClass)
                {
                    if (needRelease)
                    {
                        try
                        {
                            while (0 < Marshal.ReleaseComObject(configClass));
                        }
                        catch { }
                    }
                }
            }

            return retKey;
        }

        public static EPXCONFIGLib.IEpxConfig ConfigForTDD { get; set; }
        #endregion

        #region Private
        private bool GetConfigClass(ref EPXCONFIGLib.IEpxConfig configClass)
        {
            if (null != ConfigForTDD)
            {
                configClass = ConfigForTDD;
                return false;
            }
            else
            {
                // Do Normal Behavior
                configClass = new EPXCONFIGLib.EpxConfigClass();
                return true;
            }
        }

        // Some constants
        const int E_HANDLE_HRESULT = unchecked((int)0x80070006);
        #endregion
    }
}
