using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Net;
using System.IO;
using System.Diagnostics;
using System.Reflection;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using CONFIG = Velneto.RetailPlatform.Config;
using Media = Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Network;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.PrintScanner;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.GenericPrinter;
using System.ServiceProcess;
using Velneto.RetailPlatform.SoftwareManifest;
using System.Runtime.InteropServices;
using Velneto.RetailPlatform.ReceiptPrinting;
using VersionService = Velneto.PM.AppObjects.VersionService;


namespace Velneto.RetailPlatform.RBMSupport
{
    /// <summary>
    /// methods for Catapult
    /// </summary>
    public class RBMHelper
    {


        #region Constants

        public const Int32 CAT_ERROR_NOT_SET         =    -1;
        public const Int32 CAT_ERROR_NO_ERROR        =    0;
        public const Int32 CAT_ERROR_SVR_CONNECT     =    1;
        public const Int32 CAT_ERROR_SVR_ERROR       =    2;
        public const Int32 CAT_ERROR_REGISTERED      =    3;
        public const Int32 CAT_ERROR_BAD_STOREID     =    4;
        public const Int32 CAT_ERROR_NO_SVR_ENTRY    =    5;
        public const Int32 CAT_ERROR_NO_BANNER_ENTRY =    7;
        public const Int32 CAT_ERROR_BAD_RESULT      =    8;
        public const Int32 CAT_ERROR_NO_LICENSES =    9;
        public const Int32 CAT_CANCELLED             =   10;
        public const Int32 CAT_TIMEOUT               =   11;

        public const string RBMKey = @"RBMPrivate\RemoteBusinessManager";
        public const string RBMValuesKey = @"RemoteMgrSettingsValues\RemoteMgrSettingsValues";
        public const string BOKey = @"RBMBOMining";

        //used for detecting the DMD
        public static String DMD_DIR = CONFIG.PathAccessor.Qualify("{rbm-catapultdmdfolder}");
        public static String LICENSE_REQUEST_FILE = DMD_DIR + "\\LicenseRequest.xml";

        // These keys are available to override the names of the files for RBMOrderDataEndpoint
        public const String POST_PROCESS_OrderAttributeCollection = "PostProcessOrderAttributeCollection";
        public const String POST_PROCESS_PostCollectionName = "PostCollectionName";
        public const String POST_PROCESS_OrderAttributeCollection_OrigSourceCollection = "OrigSourceCollection";
        public const String POST_PROCESS_OrderAttributeCollection_PostNodeName = "PostProcessNodeName";
        public const String POST_PROCESS_OrderAttributeCollection_OrigSourceNodeName = "OrigSourceNodeName";

        public const String POST_PROCESS_ProductAttributeCollection = "PostProcessProductAttributeCollection";
        public const String POST_PROCESS_ProductAttributeCollection_OrigSourceCollection = "OrigSourceCollection";
        public const String POST_PROCESS_ProductAttributeCollection_PostNodeName = "PostProcessNodeName";
        public const String POST_PROCESS_ProductAttributeCollection_OrigSourceNodeName = "OrigSourceNodeName";

        public const String POST_PROCESS_SourceAttributeCollection = "PostProcessSourceAttributeCollection";
        public const String POST_PROCESS_SourceAttributeCollection_OrigSourceCollection = "OrigSourceCollection";
        public const String POST_PROCESS_SourceAttributeCollection_PostNodeName = "PostProcessNodeName";
        public const String POST_PROCESS_SourceAttributeCollection_OrigSourceNodeName = "OrigSourceNodeName";

        // Attribute categories
        public const string HARDWARE = "Hardware Information";
        public const string PRINTERINFO = "Printer Information";
        public const string PRINTER1MODEL = "prop.dmd.printer.1.model";
        public const string SCANNERINFO = "Scanner Information";
        public const string CARDREADER = "Card Reader Information";
        public const string SOFTWARE = "Software Data";
        public const string SW_MANIFEST = "Software Manifest Information";
        public const string RETAILER = "Retailer Information";
        public const string VELNETO = "Velneto";

        // Camera card reader media descriptions
        private const string CAMERCARDCONFIGPATH = "CameraCardCaptureDevicePrivate";
        private const string UNKNOWN_MEDIA_DESC = "Unknown_Desc";
        private const string CF_MEDIA_DESC = "CF_Media_Desc";
        private const string XD_MEDIA_DESC = "XD_Media_Desc";
        private const string MEM_STICK_DESC = "MemStick_Media_Desc";
        private const string MEM_STICK_DUO_DESC = "MemStickDuo_Media_Desc";
        private const string MSDOPRO_DESC = "MSDOPRO_Media_Desc";
        private const string SD_MMC_RSMMC_DESC = "SD_MMC_RSMMC_Media_Desc";
        private const string SD_MMC_DESC = "SD_MMC_Media_Desc";
        private const string MINI_SD_DESC = "MiniSD_Media_Desc";
        private const string SMARTMEDIA_DESC = "SmartMedia_Media_Desc";
        private const string MICRO_SD_DESC = "MicroSD_Media_Desc";

        private const string DeviceRBMNameKey = "DeviceManagerValues\\RBM Name";
        private const string HealthCheckStateKey = "RBMHealthCheckState\\";
        private const string RBMRegistryKey = "RemoteMgrDeviceModel";
        private const string RBMServerKey = "RM Server Name";
        private const string RBMPortKey = "RM Port Num";
        private const string RBMBannerKey = "RM Banner Name";
        private const string RBMStoreIDKey = "RM Store ID";
        private const string RBMModelName = "ModelName";
        private const string RetailerSettings = "RetailerSettingsValues";
        private const string RetailerInfoKey = "RetailerInfo";
        private const string RetailerKioskKey = "Kiosk";
        private const string KNumber = "Knumber";
        private const string CountryCode = "CountryCode";
        private const string Slash = "\\";
        private const string DEFAULT = "Default";
        private const string SEMICOLON = ";";
        private const string OverrideKey = "Operator.Override";
        private const string OverrideStateValueName = "State";
        private const string OverrideDisplayTextValueName = "display_text";
        private const string OverrideMessageTextValueName = "message_text";
        private const string DefaultOverrideState = "DV_ST2";
        private const string DefaultOverrideDisplayText = "Overridden by operator";
        private const string DefaultOverrideMessageText = "No message";
        private const string RBMHEALTHNAME = "HEALTHCHECK";
        private const string WINXP = "5.1";
        private const string WIN7 = "6.1";
        private const string WIN8 = "6.2";
        private const string CF = "CF";
        private const string SM = "SM";
        private const string SD = "SD";
        private const string SDMMC = "SD/MMC/RSMMC";
        private const string MINISD = "MiniSD";
        private const string XD = "xD";
        private const string MS = "MS";
        private const string NONE = "None";
        private const string UNREADABLE = "Unreadable";
        private const string NO_SCHEDULES = "No schedules";
        private const string _CFG_SERVICE_MODE_BASE = "ServiceMode";
        private const string _CFG_SERVICE_MODE_VAL_ENABLED = "enabled";
        private const string _CFG_FOUND_DEVICES = "RBMFoundDevices";
        private const string _CFG_IGNORES = "Ignores";
        private const int MAX_ATTR_VAL_CHARS = 4000;
        private const string ATTR_VAL_TOO_LONG = "String too long";

        private static RBMHelper.ConnectivityChangeHandler _connectivityChange;

        #endregion

        #region Fields

        private static LoggingHelper _logger = new LoggingHelper("RBMHelper");
        private static string ServiceAlertFileVersion = VersionService.ProductVersion_NumberOnly();
        private static string DEVICE_TEMP_FILE = DMD_DIR + "\\conf\\attributes\\AttributesTemp.xml";
        private static string DEVICE_REQUEST_FILE = DMD_DIR + "\\conf\\attributes\\AttributesMetadata.xml";
        private static string LOGDIR = DMD_DIR + "\\log";
        private static string LOGNAME = "CatapultDMD.log";
        private static string LOGFILENAME = LOGDIR + "\\" + LOGNAME;
        private static string TEMPFILENAME = DMD_DIR + "\\log\\CatapultDMDtemp.log";
        private static string LICENSEFILENAME = DMD_DIR + "\\license\\CatapultLicenseKey.lic";
        private static string ASSIGNED_LICENSE_FLAG_FILENAME = DMD_DIR + "\\output\\license\\assignedlicenseflag.txt";
        private static string REACTIVATIONFILENAME = CONFIG.PathAccessor.Qualify(CONFIG.Cfg.GetString(RBMKey, "reactivationFileName", @"{rbm-catapultdmdfolder}\output\reactivation\reactivationflag.txt"));
        private static string SCHEDULEDRULESFILENAME = DMD_DIR + "\\conf\\schedule\\tasks\\ScheduledRules.xml";
        private static string G4RRFileName = CONFIG.PathAccessor.Qualify(CONFIG.PathAccessor.Qualify("{rapid-restore-file1}"));
        private static string G3RRFileName = CONFIG.PathAccessor.Qualify(CONFIG.PathAccessor.Qualify("{rapid-restore-file2}"));
        private static string XLRRRegKey = "RRBackupData";
        private static char[] DIGITS = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
        private static string OSVer = String.Format("{0}.{1}", Environment.OSVersion.Version.Major, Environment.OSVersion.Version.Minor);
        internal static string _appAndPatchVer = null;
        private static int _delay = CONFIG.Cfg.GetInt(RBMKey, "DelayBeforeProcessingLogUpdateInMs", 2000);
        private static DateTime _lastSuccess = DateTime.MinValue;
        private static DateTime _lastFailure = DateTime.MinValue;
        private static long _lastFilePosition = 0;
        private static bool _scanPending = false;
        private static Hashtable _dmdSendThreads = new Hashtable();
        private static int _cctResult = -1;
        private static AutoResetEvent _cctDone = new AutoResetEvent(false);
        private static object _serviceModeLock = new object();
        private static CatapultConnectionThread connT;

        private bool _hasPrinter;
        private bool _hasScanner;
        private string _FileNameTempLocation = CONFIG.PathAccessor.Qualify(CONFIG.Cfg.GetString(RBMKey, "tempFolder", ""));
        private string HealthFileVersion = VersionService.ProductVersion_NumberOnly();

        internal struct SystemTime
        {
            public ushort Year;
            public ushort Month;
            public ushort DayOfWeek;
            public ushort Day;
            public ushort Hour;
            public ushort Minute;
            public ushort Second;
            public ushort Millisecond;
        }

        #endregion

        #region Import methods

        /// <summary>
        /// SetLocalTime method for the dll function.  See http://msdn2.microsoft.com/en-us/library/ms724942.aspx
        /// </summary>
        /// <returns>returns non zero if successful, zero otherwise</returns>
        /// <param name="st">Passes in the time to set the PC clock to.  See <see href="http://msdn2.microsoft.com/en-us/library/ms724950.aspx">http://msdn2.microsoft.com/en-us/library/ms724950.aspx</see> for structure details</param>
        [DllImport("kernel32.dll")]
        private static extern int SetLocalTime(ref SystemTime st);

        [DllImport("iphlpapi.dll", ExactSpelling=true)]
        private static extern int SendARP(int DestIP, int SrcIP, [Out] byte[] pMacAddr, ref uint PhyAddrLen);

        #endregion

        #region Event Related Code

        public delegate void ConnectivityChangeHandler(bool connected);

        public static event ConnectivityChangeHandler ConnectivityChange
        {
            add
            {
                ConnectivityChangeHandler current = _connectivityChange;
                ConnectivityChangeHandler nextValue;
                ConnectivityChangeHandler orgValue;
                do
                {
                    orgValue = current;
                    nextValue = (ConnectivityChangeHandler)Delegate.Combine(orgValue, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _connectivityChange, nextValue, orgValue);
                } while (current != orgValue);
            }
            remove
            {
                ConnectivityChangeHandler current = _connectivityChange;
                ConnectivityChangeHandler nextValue;
                ConnectivityChangeHandler orgValue;
                do
                {
                    orgValue = current;
                    nextValue = (ConnectivityChangeHandler)Delegate.Remove(orgValue, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _connectivityChange, nextValue, orgValue);
                } while (current != orgValue);
            }
        }
        #endregion

        protected static void RaiseConnectivityChange(bool connected)
        {
            //raise event 
            if (_connectivityChange != null)
            {
                _connectivityChange(connected);
            }
        }

        #region LotsOfGettersAndSetters

        public static bool Enabled
        {
            get
            {
                return CONFIG.Cfg.GetBool(RBMKey, _CFG_SERVICE_MODE_VAL_ENABLED, false);
            }

            set
            {
                CONFIG.Cfg.SetBool(RBMKey, _CFG_SERVICE_MODE_VAL_ENABLED, value);
            }
        }

        public static bool IncludeTLOGinRBMDiag
        {
            get
            {
                return CONFIG.Cfg.GetBool(RBMKey, "genDiagBusinessData", false);
            }

            set
            {
                CONFIG.Cfg.SetBool(RBMKey, "genDiagBusinessData", value);
            }
        }

        public static String BusinessDataLastMined
        {
            get
            {
                String lmTime = CONFIG.Cfg.GetString(BOKey, "businessDataLastMined", "");
                if (lmTime == null || lmTime == "")
                {
                    lmTime = CONFIG.Cfg.GetString(RBMKey, "businessDataLastMined");
                    if (lmTime == null || lmTime == "")
                    {
                        TimeSpan span = new TimeSpan(30, 0, 0, 0);
                        lmTime = (DateTime.Now - span).ToString();
                    }
                    else
                    {
                        CONFIG.Cfg.DeleteKey(RBMKey +"\\businessDataLastMined");
                    }
                }
                return lmTime;
            }

            set
            {
                CONFIG.Cfg.SetString(BOKey, "businessDataLastMined", value);
            }
        }

        public static string AutoLicenseJobDLL()
        {
            return CONFIG.Cfg.GetString(RBMKey, "AutoLicenseJobDll", "Velneto.PM.RBMAutoLicense");
        }

        public static string AutoLicenseJobClass()
        {            
            return CONFIG.Cfg.GetString(RBMKey, "AutoLicenseJobClass", "Velneto.PM.RBMAutoLicense.RBMAutoLicense");
        }

        public static string AutoLicenseJobID
        {
            get
            {
                return CONFIG.Cfg.GetString(RBMKey, "AutoLicenseJobID", "");
            }

            set
            {
                CONFIG.Cfg.SetString(RBMKey, "AutoLicenseJobID", value);
            }
        }

        public static int AutoLicenseHourInterval
        {
            get
            {
                return CONFIG.Cfg.GetInt(RBMKey, "AutoLicenseHourInterval", 4);
            }
        }

        public static string ContentFolder
        {
            get
            {
                return CONFIG.Cfg.GetString(RBMKey, "contentFolder", "");
            }
        }

        /// <summary>
        /// Get all the Processing Names that are used in app
        /// </summary>
        /// <returns></returns>
        public static string[] GetPostProcessOrderAttributeKeys()
        {
            string[] retstrArr = CONFIG.Cfg.GetSubKeyNames(RBMKey + @"\" + POST_PROCESS_OrderAttributeCollection);
            return retstrArr;        
        }

        /// <summary>
        /// Only get the app enabled Postprocess
        /// </summary>
        /// <returns></returns>
        public static string[] GetEnabledOnly_PostProcessOrderAttributeKeys()
        {
            // Only get the Enabled only
            List<string> retListOfProcesses = new List<string>();
            string[] onlyEnabled = RBMHelper.GetPostProcessOrderAttributeKeys();
            foreach (string onlyOne in onlyEnabled)
            {
                bool bEnabled = RBMHelper.GetPostProcessOrderAttributeKeyEnabled(onlyOne);
                if (bEnabled)
                {
                    retListOfProcesses.Add(onlyOne);
                }
            }
            return retListOfProcesses.ToArray();
        }

        public static string GetOrderAttributeKey_PostCollectionName()
        {
            string retstr = CONFIG.Cfg.GetString(RBMKey + @"\" + POST_PROCESS_OrderAttributeCollection, POST_PROCESS_PostCollectionName);
            return retstr;
        }

        public static bool GetPostProcessOrderAttributeKeyEnabled(string postProcessNode)
        {
            bool retBool = CONFIG.Cfg.GetBool(RBMKey + @"\" + POST_PROCESS_OrderAttributeCollection + @"\" + postProcessNode, "Apply", false);
            return retBool;

        }
        public static string GetOrderAttributeKey_OrigSourceCollection(string postProcessNode)
        {
            string retStr = CONFIG.Cfg.GetString(RBMKey + @"\" + POST_PROCESS_OrderAttributeCollection + @"\" + postProcessNode, POST_PROCESS_OrderAttributeCollection_OrigSourceCollection);
            return retStr;
        }

        public static string GetOrderAttributeKey_OrigSourceNodeName(string postProcessNode)
        {
            string retStr = CONFIG.Cfg.GetString(RBMKey + @"\" + POST_PROCESS_OrderAttributeCollection + @"\" + postProcessNode, POST_PROCESS_OrderAttributeCollection_OrigSourceNodeName);
            return retStr;
        }
        public static string GetOrderAttributeKey_PostProcessNodeName(string postProcessNode)
        {
            string retStr = CONFIG.Cfg.GetString(RBMKey + @"\" + POST_PROCESS_OrderAttributeCollection + @"\" + postProcessNode, POST_PROCESS_OrderAttributeCollection_PostNodeName);
            return retStr;
        }

        // Product Attribute Keys

        /// <summary>
        /// Get all the Processing Names that are used in app
        /// </summary>
        /// <returns></returns>
        public static string[] GetPostProcessProductAttributeKeys()
        {
            string[] retstrArr = CONFIG.Cfg.GetSubKeyNames(RBMKey + @"\" + POST_PROCESS_ProductAttributeCollection);
            return retstrArr;
        }

        /// <summary>
        /// Only get the app enabled Postpro
        /// </summary>
        /// <returns></returns>
        public static string[] GetEnabledOnly_PostProcessProductAttributeKeys()
        {
            // Only get the Enabled only
            List<string> retListOfProcesses = new List<string>();
            string[] onlyEnabled = RBMHelper.GetPostProcessProductAttributeKeys();
            foreach (string onlyOne in onlyEnabled)
            {
                bool bEnabled = RBMHelper.GetPostProcessProductAttributeKeyEnabled(onlyOne);
                if (bEnabled)
                {
                    retListOfProcesses.Add(onlyOne);
                }
            }
            return retListOfProcesses.ToArray();
        }

        public static string GetProductAttributeKey_PostCollectionName()
        {
            string retstr = CONFIG.Cfg.GetString(RBMKey + @"\" + POST_PROCESS_ProductAttributeCollection, POST_PROCESS_PostCollectionName);
            return retstr;
        }

        public static bool GetPostProcessProductAttributeKeyEnabled(string postProcessNode)
        {
            bool retBool = CONFIG.Cfg.GetBool(RBMKey + @"\" + POST_PROCESS_ProductAttributeCollection + @"\" + postProcessNode, "Apply", false);
            return retBool;

        }
        public static string GetProductAttributeKey_OrigSourceCollection(string postProcessNode)
        {
            string retStr = CONFIG.Cfg.GetString(RBMKey + @"\" + POST_PROCESS_ProductAttributeCollection + @"\" + postProcessNode, POST_PROCESS_ProductAttributeCollection_OrigSourceCollection);
            return retStr;
        }

        public static string GetProductAttributeKey_OrigSourceNodeName(string postProcessNode)
        {
            string retStr = CONFIG.Cfg.GetString(RBMKey + @"\" + POST_PROCESS_ProductAttributeCollection + @"\" + postProcessNode, POST_PROCESS_ProductAttributeCollection_OrigSourceNodeName);
            return retStr;
        }
        public static string GetProductAttributeKey_PostProcessNodeName(string postProcessNode)
        {
            string retStr = CONFIG.Cfg.GetString(RBMKey + @"\" + POST_PROCESS_ProductAttributeCollection + @"\" + postProcessNode, POST_PROCESS_ProductAttributeCollection_PostNodeName);
            return retStr;
        }

        // Attribute Source Attribute Keys

        /// <summary>
        /// Get all the Processing Names that are used in app
        /// </summary>
        /// <returns></returns>
        public static string[] GetPostProcessSourceAttributeKeys()
        {
            string[] retstrArr = CONFIG.Cfg.GetSubKeyNames(RBMKey + @"\" + POST_PROCESS_SourceAttributeCollection);
            return retstrArr;
        }

        /// <summary>
        /// Only get the app enabled Postpro
        /// </summary>
        /// <returns></returns>
        public static string[] GetEnabledOnly_PostProcessSourceAttributeKeys()
        {
            // Only get the Enabled only
            List<string> retListOfProcesses = new List<string>();
            string[] onlyEnabled = RBMHelper.GetPostProcessSourceAttributeKeys();
            foreach (string onlyOne in onlyEnabled)
            {
                bool bEnabled = RBMHelper.GetPostProcessSourceAttributeKeyEnabled(onlyOne);
                if (bEnabled)
                {
                    retListOfProcesses.Add(onlyOne);
                }
            }
            return retListOfProcesses.ToArray();
        }

        public static string GetSourceAttributeKey_PostCollectionName()
        {
            string retstr = CONFIG.Cfg.GetString(RBMKey + @"\" + POST_PROCESS_SourceAttributeCollection, POST_PROCESS_PostCollectionName);
            return retstr;
        }

        public static bool GetPostProcessSourceAttributeKeyEnabled(string postProcessNode)
        {
            bool retBool = CONFIG.Cfg.GetBool(RBMKey + @"\" + POST_PROCESS_SourceAttributeCollection + @"\" + postProcessNode, "Apply", false);
            return retBool;

        }
        public static string GetSourceAttributeKey_OrigSourceCollection(string postProcessNode)
        {
            string retStr = CONFIG.Cfg.GetString(RBMKey + @"\" + POST_PROCESS_SourceAttributeCollection + @"\" + postProcessNode, POST_PROCESS_SourceAttributeCollection_OrigSourceCollection);
            return retStr;
        }

        public static string GetSourceAttributeKey_OrigSourceNodeName(string postProcessNode)
        {
            string retStr = CONFIG.Cfg.GetString(RBMKey + @"\" + POST_PROCESS_SourceAttributeCollection + @"\" + postProcessNode, POST_PROCESS_SourceAttributeCollection_OrigSourceNodeName);
            return retStr;
        }
        public static string GetSourceAttributeKey_PostProcessNodeName(string postProcessNode)
        {
            string retStr = CONFIG.Cfg.GetString(RBMKey + @"\" + POST_PROCESS_SourceAttributeCollection + @"\" + postProcessNode, POST_PROCESS_SourceAttributeCollection_PostNodeName);
            return retStr;
        }

         #endregion

        #region Generic methods for managing device alert properties file

        public string GetRBMDeviceName(string componentName)
        {
            return CONFIG.Cfg.GetString(DeviceRBMNameKey, componentName, "");
        }

        //This method is used by logDevice.... methods throughout the hopline to report device status changes.
        //Devices reporting a working state are remembered as found devices. If the component has an RBM name,
        //an alert file with the component state and its health details is written to the temp folder and
        //copied to the RBM component folder.
        public void AddHealthCheckComponent(string componentName, string state, string stateDetail, string desc, string errorDetail)
        {
            if (componentName == null || componentName.Length == 0)
            {
                return;
            }

            // We need to keep track of anything we see here rather than only those that get to do the whole alert thing
            if (state != null)
            {
                //If the component was found reporting a FIX state, do not allow the health check key to go away
                //XP, Win7, Win8 - Hardware reports fix state when it works, but should not be lost when the app closes
                if (state.Equals("DV_ST1") || state.Equals("DV_ST3"))
                {
                    if ((!IsFoundDevice(componentName)) && (!(CONFIG.Cfg.SetString(_CFG_FOUND_DEVICES, componentName, state))))
                    {
                        _logger.LogWarn("AddHCComponent -> failed to set found device config value: {0}, {1}", componentName, state);
                    }
                }
            }

            string RBMdeviceName = GetRBMDeviceName(componentName);

            if (string.IsNullOrEmpty(RBMdeviceName))
            {
                return;   // We do not use this component
            }

            IRBMAlertStreamWriter _NewRBMAlertStreamWriter = null;

            try
            {
                string fileNameTempLocation = Velneto.RetailPlatform.Config.PathAccessor.Qualify(CONFIG.Cfg.GetString(RBMKey, "tempFolder", @"{rbmfolder}\Temp"));
                // Make a file name that is unique after the app stops.  HEALTHCHECK is what we expect DMD to list us as.
                string newFileName = "\\"+ RBMHEALTHNAME + "_" + HealthFileVersion + "_" + Path.GetRandomFileName() + ".xml";

                // Creates the file that is ready for the Alert CatapultSend to send to  DMD.
                // Does not send the file, to keep this method fast.
                _NewRBMAlertStreamWriter = CreateRBMAlertStreamWriter(fileNameTempLocation + newFileName); // writes to the new temporary folder
                _NewRBMAlertStreamWriter.StartElements(RBMdeviceName, state);

                List<string> paramElementCodes = new List<string>();
                List<string> paramElementValues = new List<string>();

                CheckDeviceType(componentName, desc, paramElementCodes, paramElementValues);

                // must be in this order.
                paramElementCodes.Add(OverrideDisplayTextValueName);
                paramElementValues.Add(stateDetail);

                if (desc != null) // null is allowed
                {
                    Media.IMediaSupport media = Media.MediaSupport.Instance;
                    desc = media.GetTextString(desc);
                }

                paramElementCodes.Add(OverrideMessageTextValueName);               
                paramElementValues.Add(desc);

                paramElementCodes.Add("error code value");                
                paramElementValues.Add(errorDetail);

                paramElementCodes.Add("device.timestamp");
                paramElementValues.Add(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                AddAlertTrackingInfo(paramElementCodes, paramElementValues);

                for (int i = 0; i < paramElementCodes.Count; i++)
                {
                    _NewRBMAlertStreamWriter.WriteParameterElement(paramElementCodes[i], MaybeClipRBMAlertMsgParameterValue(paramElementValues[i]));
                }

                _NewRBMAlertStreamWriter.EndElements();

                _NewRBMAlertStreamWriter.FlushAndClose();  // done writing new XML file, close it.

                // Move finished file to where CatapultSend looks for it
                string componentFolder = Velneto.RetailPlatform.Config.PathAccessor.GetPath("rbm-componentfolder");
                string filePath = componentFolder + newFileName;

                FileInfo fi = new FileInfo(_NewRBMAlertStreamWriter.FileNameLocation);
                if (fi.Length > 0)
                {
                    File.Copy(_NewRBMAlertStreamWriter.FileNameLocation, filePath, true);
                }

                _logger.LogInfo("newAddHCComponent : " + RBMdeviceName + " state= " + state);

            }
            catch (Exception ex)
            {
                _logger.LogErr("Problem in newAddHCComponent: " + ex.ToString());
                if ((_NewRBMAlertStreamWriter != null) && (_NewRBMAlertStreamWriter.WriteState != WriteState.Closed))
                {
                    _NewRBMAlertStreamWriter.FlushAndClose();
                }
            }
            finally
            {
                if ((_NewRBMAlertStreamWriter != null) && !string.IsNullOrEmpty(_NewRBMAlertStreamWriter.FileNameLocation))
                {
                    // Delete the waiting alert file. Either it was moved to DMD (so just another copy), or something caused an Exception
                    // Either way it is worthless and we don't need it.
                    try
                    {
                        File.Delete(_NewRBMAlertStreamWriter.FileNameLocation);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("Deleting file: " + _NewRBMAlertStreamWriter.FileNameLocation + " got exception= " + ex.ToString());
                    }
                }

                // Disconnect the file we are done with
                NewRBMAlertStreamWriter = null;
            }
        }

        public void AddHealthCheckComponentOverride(string deviceName)
        {
            String key = CONFIG.ConfigUtil.MakePath(new[] { HealthCheckStateKey, deviceName, OverrideKey });
            String backupKey = CONFIG.ConfigUtil.MakePath(new[] { HealthCheckStateKey, DEFAULT, OverrideKey });

            String state = CascadingLookup(key, backupKey, OverrideStateValueName, DefaultOverrideState);
            String displayText = CascadingLookup(key, backupKey, OverrideDisplayTextValueName, DefaultOverrideDisplayText);
            String messageText = CascadingLookup(key, backupKey, OverrideMessageTextValueName, DefaultOverrideMessageText);

            AddHealthCheckComponent(deviceName, state, displayText, messageText, "");
        }
        #endregion

        #region HC End

        //Called at the end of the health check to update the prop.dmd.machine.type
        //attribute and the printer and scanner attributes in the AttributeMetadata file
        public void endHealthCheck()
        {
            //Update the machine type, based on whether a printer and scanner were found
            if (_hasPrinter)
            {
                if (_hasScanner)
                {
                    updateDeviceAttributeFile(HARDWARE, "prop.dmd.machine.type", "Print Station");
                }
                else
                {
                    updateDeviceAttributeFile(HARDWARE, "prop.dmd.machine.type", "Digital Station");
                }
            }
            else
            {
                updateDeviceAttributeFile(HARDWARE, "prop.dmd.machine.type", "Order Station");
            }
            _hasPrinter = false;
            _hasScanner = false;

            //Update the printer and scanner attributes
            updatePrinterAttributes();
            updateScannerAttributes();
        }
        #endregion
        #region License Code

        /// <summary>
        /// Creates the configured content schedule rules object
        /// </summary>
        public IRBMRulesXML GetConfiguredContentInterface()
        {
            string contentOrderingClassName = CONFIG.Cfg.GetString(string.Format("{0}\\{1}", RBMKey, "configuredContentScheduleXML"),"Type");
            Type t;

            try
            {
                t = Type.GetType(contentOrderingClassName); //add to rbmservicereg.config
                return (IRBMRulesXML)Activator.CreateInstance(t, true);
            }
            catch (Exception ex)
            {
                const string error = "Failed to create event log source object: ";
                _logger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, error + ex.ToString());
                return null;
            }

        }

        /// <summary>
        /// Creates a configured Licensing object
        /// </summary>
        public static CatapultConnectionThread GetConfiguredConnectionThread()
        {
            string licensingClassName = CONFIG.Cfg.GetString(string.Format("{0}\\{1}", RBMKey, "CatapultConnectionThreadConfiguration"),"Type");
            Type t;

            try
            {
                t = Type.GetType(licensingClassName); //add to rbmservicereg.config
                return (CatapultConnectionThread)Activator.CreateInstance(t, true);
            }
            catch (Exception ex)
            {
                const string error = "Failed to create event log source object: ";
                _logger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, error + ex.ToString());
                return null;
            }
        }

        public static string HCStateCode(string deviceName, string hcState)
        {
            string stateCode = CONFIG.Cfg.GetString(HealthCheckStateKey + deviceName, hcState);

            if (stateCode == null)
            {
                stateCode = CONFIG.Cfg.GetString(HealthCheckStateKey + DEFAULT, hcState);
            }
            return stateCode;
        }

        /// <summary>
        /// Look up a config value with two tiered fallbacks;
        /// 1st - Look for config value under the 'key' path
        /// 2nd - Look for config value under the 'backupKey' path
        /// 3rd - Return 'defaultValue'
        /// </summary>
        private static String CascadingLookup(string key, string backupKey, string valueName, string defaultValue)
        {
            String value = null;

            value = CONFIG.Cfg.GetString(key, valueName);

            if (value == null)
            {
                value = CONFIG.Cfg.GetString(backupKey, valueName);
                if (value == null)
                {
                    value = defaultValue;
                }
            }

            return value;
        }

        // use this call when coming out of QueueProcessing
        /// <summary>
        /// Returns a boolean of whether the License file exists.
        /// </summary>
        /// <returns>Boolean</returns>
        public static bool IsLicensed()
        {
            bool useAssignedLicenseFileCheck = CONFIG.Cfg.GetBool(RBMKey, "useAssignedLicenseFlag");
            if (useAssignedLicenseFileCheck)
            {
                return hasAssignedLicenseFlag();
            }
            else
            {

                FileInfo f = null;
                bool fileExists = false;
                try
                {
                    f = new FileInfo(LICENSEFILENAME);
                    fileExists = f.Exists;
                }
                catch (Exception ex)
                {
                    _logger.LogInfo("exception accessing license file in IsLicensed " + ex.ToString());
                }
                return fileExists;
            }
        }

        private static bool hasAssignedLicenseFlag()
        {
            bool assignedLicense = false;
            char[] buffer = new char[100];
            try
            {                
                StreamReader sr = new StreamReader(ASSIGNED_LICENSE_FLAG_FILENAME);
                sr.Read(buffer, 0, buffer.Length);
                string content = new string(buffer);
                _logger.LogInfo("Assigned License Flag has: " + content);
                string findStr = "assignedlicense=";
                int locOfValue = content.IndexOf(findStr);
                if (locOfValue > -1)
                {
                    //assigned license flag has expected text
                    String val = content.Substring(locOfValue + findStr.Length, content.Length - (locOfValue + findStr.Length));
                    assignedLicense = bool.Parse(val);
                }
                else if (locOfValue == -1)
                {
                    //assigned license flag does not have expected text
                    assignedLicense = false;
                    _logger.LogErr(string.Format("The file {0} did not have the expected text",ASSIGNED_LICENSE_FLAG_FILENAME));
                }
            }
            catch (Exception ex)
            {
                //there was a general exception duing obtaining assigned license flag
                assignedLicense = false;
                _logger.LogErr(string.Format("An error occurred reading {0} with message: {1}", ASSIGNED_LICENSE_FLAG_FILENAME, ex.Message));
            }
            return assignedLicense;
        }

        /// <summary>
        /// Returns the license file name (for testing)
        /// </summary>
        /// <returns></returns>
        public static String LFile()
        {
            return LICENSEFILENAME;
        }
        #endregion

        public static bool IsDMDRunning
        {
            get
            {
                bool retvalue = false;
                Process[] p = null;

                string keyValue = CONFIG.Cfg.GetString(RBMKey, "DMDProcessName", "wrapper-windows-x86-32,CatapultStartDMD");
                //We support more than one process name, so lets split it and run each one to see if DMD is running
                foreach (string processName in keyValue.Split(','))
                {
                    p = Process.GetProcessesByName(processName);
                    retvalue = p != null && p.Length > 0 && p[0].HasExited == false;
                    if (p != null)
                    {
                        foreach (Process proc in p)
                        {
                            proc.Dispose();
                        }
                    }
                    if (retvalue)
                    {
                        break;
                    }
                }

                return retvalue;
            } // end get
        }// end isdmdrunning

        /// <summary>
        /// Restart DMD using what the OS attemps to restart based on config file requirments.
        ///   Service = Retart the Windows service.
        ///   BatchFile = Run the batch file
        /// </summary>
        public static void RestartDMDService()
        {
            // Use a different restart value to enable 64 bit support.
            // Startup.txt with this on a 64 bit WIN7 system.
            //      rbmservicereg, RBMPrivate\RemoteBusinessManager, RestartMethodPerOS, 6,Service,"Catapult 64 DMD"
            OperatingSystem os = Environment.OSVersion;
            Version vers = os.Version;
            int majorVer = vers.Major;
            string restartCfgString =
                CONFIG.Cfg.GetString(
                    CONFIG.ConfigUtil.MakePath(
                        RBMKey,
                        "RestartMethodPerOS"),
                    majorVer.ToString()
                    );

            // convert to an array, in format <the restart method>,< restart method value>
            string[] restartInfo = restartCfgString.Split(new char[] { ',' });

            if ("Service" == restartInfo[0])
            {
                //Service being called to stop and start.
                try
                {
                    ServiceController service = new ServiceController();
                    string serviceToRestart = restartInfo[1]; // this was .Name   rbmservicereg.config 

                    service.MachineName = ".";
                    service.ServiceName = serviceToRestart;

                    // If the service exists, then attempt to stop it.
                    _logger.LogInfo("Current Status of DMD Service=" + service.Status.ToString());
                    if (service.CanStop)
                    {
                        _logger.LogInfo("Stopping DMD Service...");
                        service.Stop();
                    }

                    // wait for the stop to take effect.
                    service.WaitForStatus(ServiceControllerStatus.Stopped,
                                          new TimeSpan(0, 0, 20));

                    _logger.LogInfo("DMD Service has stopped, now restarting...");
                    service.Start();
                }

                catch (Exception ex)
                {
                    _logger.LogErr("Could not restart the DMD Service.  " + ex.Message);
                }
            }
            else if ("BatchFile" == restartInfo[0])
            {
                // THE BATCH EXECUTED MUST RESTART THE SERVICE
                // Run the command passed in as the 'Restart Method Value'
                // We will use the command-line to execute the batch
                ProcessStartInfo pInfo = new ProcessStartInfo("cmd.exe", ("/C " + restartInfo[1]));
                pInfo.CreateNoWindow = true;
                pInfo.UseShellExecute = false;
                Process.Start(pInfo);

            }
            else
            {
                // Config value invalid, handle it calling it out.
                _logger.LogErr("RestartDMDService: failure to grok '{0}'", restartCfgString);
            }

        }

        #region License Code
        /// <summary>
        /// Returns the last write time of the license file.
        /// </summary>
        /// <returns>write time or null if error</returns>
        public static String WhenLicensed()
        {
            String t = null;
            try
            {
                FileInfo f = new FileInfo(LICENSEFILENAME);
                if (f.Exists)
                {
                    t = f.LastWriteTime.ToString();
                }
            }
            catch (Exception ex)
            {
                _logger.LogInfo("exception accessing license file in WhenLicensed " + ex.ToString());
            }

            return t;
        }

        public static bool PostAutoLicenseStatus(string status, string storeInfo, bool communicated)
        {
            string redirectHostAddress = CONFIG.Cfg.GetString(RBMValuesKey, "RM Server Name") + "/catapult/checkConnectivity.do?method=setCheckConnectivity";
            string storeID = CONFIG.Cfg.GetString(RBMValuesKey, "RM Store ID");
            string banner = CONFIG.Cfg.GetString(RBMValuesKey, "RM Banner Name");
            string kNumber = CONFIG.Cfg.GetString("RetailerSettingsValues\\Kiosk", "Knumber");
            string countryCode = CONFIG.Cfg.GetString("RetailerSettingsValues\\RetailerInfo", "CountryCode");
            status = status + " " + CONFIG.Cfg.GetString(RBMRegistryKey, RBMModelName);
            return PostAutoLicenseStatus(redirectHostAddress, storeID, banner, kNumber, countryCode, storeInfo, status, communicated);
        }

        public static bool PostAutoLicenseStatus(string uri, string storeId, string banner, string kNumber, string countryCode, string storeInfo, string status, bool communicated)
        {
            String phoneNumber = String.Format("{0}-{1}", FormatKnumber(kNumber), countryCode);
            string message = String.Format("&storeId={0}&retailerName={1}&phoneNumber={2}&contact={3}&isConnected=Y&isCommunicated={4}&comments={5}",
                        storeId,
                        banner,
                        phoneNumber,
                        status,
                        communicated ? "Y" : "N",
                        storeInfo);
            return PostAutoLicenseStatus(uri, message);
        }

        public static bool PostAutoLicenseStatus(string uri, string message)
        {
            bool success = false;

            HttpWebRequest webRequest = (HttpWebRequest)HttpWebRequest.Create(uri);
            webRequest.ContentType = "application/x-www-form-urlencoded";
            webRequest.Method = "POST";

            byte[] bytes = Encoding.ASCII.GetBytes(message);
            Stream os = null;

            try
            {
                webRequest.ContentLength = bytes.Length;   //Count bytes to send
                os = webRequest.GetRequestStream();
                os.Write(bytes, 0, bytes.Length);         //Send it
                success = true;
            }
            catch (WebException ex)
            {
                _logger.LogErr("HttpPost: Request error" + ex.ToString());
            }
            finally
            {
                if (os != null)
                {
                    os.Close();
                }
            }

            if (success)
            {
                success = false;
                try
                {
                    HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
                    if (webResponse != null)
                    {
                        StreamReader sr = new StreamReader(webResponse.GetResponseStream());
                        string serverReply = sr.ReadToEnd().Trim();
                        success = true;
                    }
                    else
                    {
                        _logger.LogErr("HttpPost: no WebResponse");
                    }
                }
                catch (WebException ex)
                {
                    _logger.LogErr("HttpPost: Response error" + ex.ToString());
                }
            }
            return success;
        }

        public static string FormatKnumber(string knumber)
        {
            string knumberOnly = knumber;
            if (knumber.IndexOf("K") == 0)
            {
                knumberOnly = knumber.Substring(1, knumber.Length - 1);
            }
            int dash = knumberOnly.IndexOf("-");
            if (dash != -1)
            {
                knumberOnly = knumberOnly.Substring(0, dash) + knumberOnly.Substring(dash + 1, knumberOnly.Length - dash - 1);
            }
            if (knumberOnly.Length == 8)
            {
                knumberOnly = "00" + knumberOnly;
            }
            return knumberOnly;
        }
        #endregion
        #region HC Endstate
        public static string GetRBMAlertSourceName(string deviceTag)
        {
            return CONFIG.Cfg.GetString("RBMAlarmMap\\SourceName",
                                        deviceTag,string.Empty);
        }

        public static bool WriteComponentAlertMsgFile(string componentName,
                                                      string componentState,
                                                      string componentDisplay,
                                                      string componentDisplayDetail)
        {
            string deviceName = componentName;
            string devState = componentState;
            List<string> elementCodes = new List<string>() { OverrideDisplayTextValueName, OverrideMessageTextValueName };

            return WriteComponentAlertMsgFile(deviceName,devState,elementCodes, new List<string>() { componentDisplay, componentDisplayDetail });
        }

        public static bool WriteComponentAlertMsgFile(string componentName,
                                                      string componentState,
                                                      List<string> paramElementCodes, List<string> paramElementValues)
        {
            lock (_serviceModeLock)
            {
                //While the Service Mode is enabled, no alert file is created for catapult.
                //Only the KPK_SYS alert file, which reports the Service Mode itself, is still generated.
                if (IsServiceModeEnabled && !componentName.Equals(GetRBMAlertSourceName("KPK_SYS")))
                {
                    return true;  //Return success
                }
            }

            bool bretval = true;
            IRBMAlertStreamWriter _NewRBMAlertStreamWriter = null;
            if (componentName == null || componentName.Length == 0)
            {
                return false;   // We only care about this if componentName is specified.
            }

            if (paramElementCodes != null)
            {
                if (paramElementValues == null || paramElementCodes.Count != paramElementValues.Count)
                {
                    throw new ArgumentException("paramElementCodes and paramElementValues differ in size.");
                }
            }
            if (paramElementValues != null)
            {
                if (paramElementCodes == null || paramElementCodes.Count != paramElementValues.Count)
                {
                    throw new ArgumentException("paramElementCodes and paramElementValues differ in size.");
                }
            }

            try
            {
                string fileNameTempLocation = Velneto.RetailPlatform.Config.PathAccessor.Qualify(CONFIG.Cfg.GetString(RBMKey, "tempFolder", @"{rbmfolder}\Temp"));
                // Creates the file that is ready for the Alert CatapultSend to send to DMD.
                // Does not send the file, being fast is more important now.
                DateTime now = DateTime.Now;
                string newFileName = "\\ALERT_" + ServiceAlertFileVersion + "_" + now.ToString("MM_dd_yyyy_HH_mm_ss_ffff") + ".xml";
                _NewRBMAlertStreamWriter = CreateRBMAlertStreamWriter(fileNameTempLocation + newFileName); // writes to the new temporary folder
                _NewRBMAlertStreamWriter.StartElements(componentName, componentState);

                if (paramElementCodes == null)
                {
                    paramElementCodes = new List<string>();
                    paramElementValues = new List<string>();
                }

                paramElementCodes.Add("device.timestamp");
                paramElementValues.Add(now.ToString("yyyy-MM-dd HH:mm:ss"));

                AddAlertTrackingInfo(paramElementCodes, paramElementValues);

                for (int i = 0; i < paramElementCodes.Count; i++)
                {
                    _NewRBMAlertStreamWriter.WriteParameterElement(paramElementCodes[i], MaybeClipRBMAlertMsgParameterValue(paramElementValues[i]));
                }

                _NewRBMAlertStreamWriter.EndElements();
                _NewRBMAlertStreamWriter.FlushAndClose();  // done writing new XML file, close it.

                // Move finished file to where CatapultSend looks for it
                string componentFolder = Velneto.RetailPlatform.Config.PathAccessor.GetPath("rbm-componentfolder");
                string filePath = componentFolder + newFileName;

                FileInfo fi = new FileInfo(_NewRBMAlertStreamWriter.FileNameLocation);
                if (fi.Length > 0)
                {
                    byte[] data = File.ReadAllBytes(_NewRBMAlertStreamWriter.FileNameLocation);
                    FileStream fs = File.Create(filePath, data.Length, FileOptions.WriteThrough);
                    fs.Write(data, 0, data.Length);
                    fs.Close();
                }

                _logger.LogInfo("WriteComponentAlertMsgFile : " + componentName + " state= " + componentState);

            }
            catch (Exception ex)
            {
                _logger.LogErr("Problem in WriteComponentAlertMsgFile: " + ex.ToString());
                if ((_NewRBMAlertStreamWriter != null) && (_NewRBMAlertStreamWriter.WriteState != WriteState.Closed))
                {
                    _NewRBMAlertStreamWriter.FlushAndClose();
                }
                bretval = false;
            }
            finally
            {
                if ((_NewRBMAlertStreamWriter != null) && !string.IsNullOrEmpty(_NewRBMAlertStreamWriter.FileNameLocation))
                {
                    File.Delete(_NewRBMAlertStreamWriter.FileNameLocation);
                }
                // Disconnect the file we are done with
                NewRBMAlertStreamWriter = null;
            }

            return bretval;
        }

        private static void AddAlertTrackingInfo(List<string> paramElementCodes, List<string> paramElementValues)
        {
            paramElementCodes.Add("prop.dmd.application.software.version.and.patch.name");
            paramElementValues.Add(AppAndPatchVersion);
        }

        /// <summary>
        /// From wrapper.java:loadInstalledPatchesInfo():
        ///   "The first line is the application version and the rest are the numbers of the patches that have been installed."
        /// </summary>
        private static string AppAndPatchVersion
        {
            get
            {
                if (_appAndPatchVer == null)
                {
                    try
                    {
                        // Open the first line of the Setup Diagnostics file and parse away!
                        String appAndPatchVersionFile = CONFIG.Cfg.GetString("SetupDiagnosticsPrivate\\", "PlatformFilePathName", "");
                        appAndPatchVersionFile = CONFIG.PathAccessor.Qualify(appAndPatchVersionFile);
                        using (StreamReader sr = new StreamReader(appAndPatchVersionFile))
                        {
                            _appAndPatchVer = sr.ReadLine();
                        }
                    }
                    catch (Exception) { _appAndPatchVer = ""; }
                }

                return _appAndPatchVer;
            }
        }

        /// <summary>
        /// Writes the KPK_SYS alert that turns the Service Mode on or off.
        /// When turned on, the alert carries the Service Mode text.
        /// </summary>
        /// <param name="enable"></param>
        public static bool changeServiceMode(bool enable)
        {

            bool bOK = true;
            String devDisplayMsg = "";
            String componentState;

            lock (_serviceModeLock)
            {
                componentState = "DV_ST1";
                if (enable == true)
                {
                    componentState = "DV_ST3";
                    devDisplayMsg = Media.MediaSupport.Instance.GetTextString(_CFG_SERVICE_MODE_BASE);
                }

                bOK = WriteComponentAlertMsgFile(GetRBMAlertSourceName("KPK_SYS"), 
                                                 componentState,
                                                 devDisplayMsg,
                                                 devDisplayMsg);
            }
            return bOK;
        }

         /// <summary>
         /// The Service Mode exists if the value exists under the key and equals "True"
         /// </summary>
         /// <returns>True if the Service Mode exists</returns>
         private static bool IsServiceModeEnabled
         {
             get
             {
                 bool isServiceModeExists = false;
                 if (CONFIG.Cfg.ValueExists(_CFG_SERVICE_MODE_BASE, _CFG_SERVICE_MODE_VAL_ENABLED))
                 {
                     isServiceModeExists = CONFIG.Cfg.GetBool(_CFG_SERVICE_MODE_BASE, _CFG_SERVICE_MODE_VAL_ENABLED);
                 }
                 return isServiceModeExists;
             }
         }

        /// <summary>
        /// Used to generate an OS Reboot message.
        /// </summary>
        /// <param name="RBMdeviceName">Device name in the RBM world</param>
        public static void postRebootAlert(String RBMdeviceName)
        {
            Media.IMediaSupport _media = Media.MediaSupport.Instance;
            string devDisplayMsg = _media.GetTextString("Common.REBOOTED");
            String prTxt = devDisplayMsg + " " + DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss");
            WriteComponentAlertMsgFile(RBMdeviceName, "DV_ST1", prTxt, prTxt);
        }

        //This method is used to take a component off of the HardwareInfo.Status.html page.
        //It does this by setting its status to removed
        public static void removeComponent(string deviceName)
        {
            //Only try to remove it if it has been found
            if (IsFoundDevice(deviceName))
            {
                string RBMdeviceName = CONFIG.Cfg.GetString(DeviceRBMNameKey, deviceName, "");

                // The status code for removed
                WriteComponentAlertMsgFile(RBMdeviceName, "DV_ST99", "REMOVED", "");
             }

        }

        /// <summary>
        /// Updates all the kiosk attributes (date, OS, hardware, network, rapid restore, software manifest,
        /// application version and patches, schedules, language, pricing and retailer information)
        /// in the attributes file.
        /// </summary>
        public static void updateKioskRBMConfiguration()
        {
            string line = null;

            try
            {

                updateDateAttribute();
                updateOSVersionAttribute();
                updateCPUModelAttribute();
                updateVelnetoImageAttribute();
                updateMACAddress();
                updateIPAddress();
                updateDMDVersionAttribute();
                updateRRattributes();
                UpdateManifestAttributes(); // software manifest categories 1- 9 (formerly just 1 time on start up)
                UpdateRouterMacAddress();

                string versionFileLocation = Velneto.RetailPlatform.Config.PathAccessor.Qualify(
                                                  CONFIG.Cfg.GetString(
                                                                        "SetupDiagnosticsPrivate\\", 
                                                                        "PlatformFilePathName", 
                                                                        ""));
                StreamReader sr = new StreamReader(System.IO.File.OpenRead(versionFileLocation));
                String appAndPatchVersion = sr.ReadLine();

                //Read in the list of installed patches
                line = sr.ReadLine();
                String patchList = line;
                while (line != null)
                {
                    line = sr.ReadLine();
                    patchList = patchList + ", " + line;
                }
                sr.Close();

                updateDeviceAttributeFile(SOFTWARE, "prop.dmd.application.software.version.and.patch.name", appAndPatchVersion);
                updateDeviceAttributeFile(SOFTWARE, "prop.dmd.application.options.installed", patchList);

                //write the scheduled task IDs to the AttributesMetadata.
                //Check to see if tasks are installed

                String schedIds = parseRBMRulesIds();
                if (schedIds != null)
                {
                    updateDeviceAttributeFile(SOFTWARE, "prop.dmd.scheduleIDs", schedIds);
                }

                //Get language properties
                String tmp = CONFIG.Cfg.GetString("Localization\\Language\\", "Primary Language", "");
                updateDeviceAttributeFile(SOFTWARE, "prop.dmd.language", tmp);

                //get pricing properties
                tmp = CONFIG.Cfg.GetString("PricingSettingsValues\\", "Currency", "");
                updateDeviceAttributeFile(SOFTWARE, "prop.dmd.currency", tmp);
                tmp = CONFIG.Cfg.GetString("PricingSettingsValues\\", "PricingEnabled", "");
                updateDeviceAttributeFile(SOFTWARE, "prop.dmd.application.price.enabled", tmp);
                updateDeviceAttributeFile(SOFTWARE, "prop.dmd.application.gifting", GetFeatureStatus(FeatureName.Gifting));

                //get retailer info properties
                tmp = CONFIG.Cfg.GetString("RetailerSettingsValues\\RetailerInfo\\", "StoreName", "");
                updateDeviceAttributeFile(RETAILER, "prop.dmd.ri.storename", tmp);
                tmp = CONFIG.Cfg.GetString("RetailerSettingsValues\\RetailerInfo\\", "StoreID", "");
                updateDeviceAttributeFile(RETAILER, "prop.dmd.ri.storeid", tmp);
                tmp = CONFIG.Cfg.GetString("RetailerSettingsValues\\RetailerInfo\\", "StoreAddr1", "");
                updateDeviceAttributeFile(RETAILER, "prop.dmd.ri.storeaddress1", tmp);
                tmp = CONFIG.Cfg.GetString("RetailerSettingsValues\\RetailerInfo\\", "StoreAddr2", "");
                updateDeviceAttributeFile(RETAILER, "prop.dmd.ri.storeaddress2", tmp);
                tmp = CONFIG.Cfg.GetString("RetailerSettingsValues\\RetailerInfo\\", "StoreCity", "");
                updateDeviceAttributeFile(RETAILER, "prop.dmd.ri.storecity", tmp);
                tmp = CONFIG.Cfg.GetString("RetailerSettingsValues\\RetailerInfo\\", "StoreState", "");
                updateDeviceAttributeFile(RETAILER, "prop.dmd.ri.storestate", tmp);
                tmp = CONFIG.Cfg.GetString("RetailerSettingsValues\\RetailerInfo\\", "StorePostalCode", "");
                updateDeviceAttributeFile(RETAILER, "prop.dmd.ri.storepostalcode", tmp);
                tmp = CONFIG.Cfg.GetString("RetailerSettingsValues\\RetailerInfo\\", "StorePhone", "");
                updateDeviceAttributeFile(RETAILER, "prop.dmd.ri.storephone", tmp);
                tmp = CONFIG.Cfg.GetString("RetailerSettingsValues\\RetailerInfo\\", "RetailerID", "");
                updateDeviceAttributeFile(RETAILER, "prop.dmd.ri.retailerid", tmp);

                RemoveAnyObsoleteAttributeTags();
            }
            catch (Exception ex)
            {
                _logger.LogErr("Problem with updateRBMConfiguration: " + ex.ToString());
            }
        }
        #endregion
        #region GetFeatureStatus

        /// <summary>
        /// Get configured version of the class. Throws an exception if the discovered configured
        /// class cannot be created.
        /// </summary>
        /// <param name="name">name of a feature from the <see cref="FeatureName"/> enumeration defined
        /// in the Common Feature Tracking framework.</param>
        /// <returns>a configured version of the <see cref="IFeatureStatus"/> Kiosk application
        /// and/or Devices must use to communicate feature information with the framework. Should never
        /// be null.</returns>
        public static string GetFeatureStatus(FeatureName name)
        {
            string retValue = NONE;
            try
            {
                //get our new feature status reporter class and assembly (from rbmservicereg.config)
                Assembly newAssemblyObj =
                   Assembly.Load(CONFIG.PathAccessor.Qualify(CONFIG.Cfg.GetString(
                                                         RBMKey, "AppFeatureStatusReporterAssembly", @"{kiosk-dlls}\Kodak.PM.AppObjects")));
                Type newTypeObj =
                   newAssemblyObj.GetType(CONFIG.PathAccessor.Qualify(CONFIG.Cfg.GetString(
                                                                  RBMKey, "AppFeatureStatusReporterClass",
                                                                  "Velneto.PM.AppObjects.RBMFeatureStatusReporter")));
                //get all the public static members
                MethodInfo[] MethodObj = newTypeObj.GetMethods();

                //Method Info.invoke works dynamically with "GetType(string)" but not with
                //the BindingMgr object.
                // The first argument to invoke is instantiation of the object, second is a string that
                // names the method to be called, third is the type var types of the method args, fourth
                // is the actual arguments passed to the method.
                MethodInfo getFeatureStateMethod = newTypeObj.GetMethod("GetFeatureStatus",
                                           new Type[] { typeof(FeatureName) });
                if (getFeatureStateMethod == null)
                {
                    _logger.LogErr("Problem on GetFeatureStatus() for " + name.ToString() +
                                                            " .");
                    return retValue;
                }

                object[] objArray = new object[] { name };

                object obj = Activator.CreateInstance(newTypeObj);
                object retobj = getFeatureStateMethod.Invoke(obj, objArray);
                

                IFeatureStatus returnObj = (IFeatureStatus)retobj;
                if (returnObj != null){
                    retValue = returnObj.RBMFeatureStatus();
                }
                           
            }

            catch (Exception ex)
            {
                _logger.LogErr("Exception trying to GetFeatureStatus() for " + name.ToString() + " " + 
                                                                     ex.ToString() +" .");
                return NONE;
            }
            return retValue;
        }
        #endregion
        /// <summary>
        /// Get the IP address.  Assumes 1 IP address.
        /// </summary>
        //Uses the Velneto IP Helper Class to get the IP address and writes it to the attributes file
        public static void updateIPAddress()
        {
            String deviceIpAddress = Velneto.RetailPlatform.Network.IPHelper.GetIP();
            updateDeviceAttributeFile(HARDWARE, "prop.dmd.computer.ip.address",deviceIpAddress);
        }

        /// <summary>
        /// Reads the Obsolete Attributes XML file, and the AttributesMetadata XML file. Finds any attributes
        /// with the given Category/Attribute combo, and removes those attribute elements from the 
        /// AttributesMetadata file on disk if found.
        /// </summary>
        public static void RemoveAnyObsoleteAttributeTags()
        {
            bool xmlUpdated = false;

            if (IsLicensed())
            {
                // Get location for the XML file holding Obsolete Category/Attribute combos.
                string obsoleteAttrFilenameLocation = CONFIG.PathAccessor.Qualify(CONFIG.Cfg.GetString(RBMKey, "obsoleteAttrFilename", null));

                if (string.IsNullOrEmpty(obsoleteAttrFilenameLocation))
                {
                    _logger.LogInfo("No obsolete attributes file specified in, {0}, key name={1}.", RBMKey, "obsoleteAttrFilename");
                    return;
                }

                if (!File.Exists(obsoleteAttrFilenameLocation))
                {
                    _logger.LogInfo("No Obsolete Attributes files exist at path {0}.", obsoleteAttrFilenameLocation);
                    return;
                }

                XDocument obsoleteAttributesDocument = null;

                // Load the XML file holding the Obsolete Category/Attribute combos.
                try
                {
                    obsoleteAttributesDocument = LoadXMLDocument(obsoleteAttrFilenameLocation);
                }
                catch (Exception ex)
                {
                    _logger.LogErr("RemoveAnyObsoleteAttributeTags(), Error loading obsolete attributes file: {0}. {1}", obsoleteAttrFilenameLocation, ex.ToString());
                }

                if (obsoleteAttributesDocument == null)
                {   // We don't have an Obsolete XML file to read from because it didn't exist or an error occurred.
                    return;
                }

                // Load the Attributes Metadata XML file.
                XDocument currentAttributesDocument = LoadAttributesMetadataXML();

                // Remove any Category/Attribute combos in the our current XML file that match the Obsolete Tags file.
                xmlUpdated = RemoveAnyObsoleteAttributeTags(obsoleteAttributesDocument, currentAttributesDocument);

                if (xmlUpdated)
                {
                    // If we've updated our "current" Attributes XML file, save it back to disk.
                    SaveAttributesMetadataXML(currentAttributesDocument);
                }
            }
        }

        private static bool RemoveAnyObsoleteAttributeTags(XDocument obsoleteAttrsFile, XDocument currentAttrsFile)
        {
            bool modifiedCurrentAttrsDocument = false;

            if (obsoleteAttrsFile == null || currentAttrsFile == null)
            {
                _logger.LogWarn("RemoveAnyObsoleteAttributeTags(), Obsolete attributes file or current attributes file params are null.");
                return modifiedCurrentAttrsDocument;
            }

            // Look for each Category/Attribute combo in the Obsolete XML file.
            // If found, remove.
            IEnumerable<XElement> allObsoleteCategories = 
                from categories in obsoleteAttrsFile.Root.Elements("Key")
                 select categories;
            foreach (XElement category in allObsoleteCategories)
            {
                IEnumerable<XElement> attributes =
                    from attributesInCategory in category.Elements("Value")
                       select attributesInCategory;

                // The category that might need to be pruned.
                XElement currentMatchingCategory = currentAttrsFile.Root.Elements("category")
                    .FirstOrDefault(element => element.Attribute("code").Value == category.Attribute("Name").Value);

                // There's a match, prune it!
                if (currentMatchingCategory != null)
                {
                    foreach (XElement attribute in attributes)
                    {
                        XElement attrToRemove = currentMatchingCategory.Elements("attribute")
                            .FirstOrDefault(element => element.Attribute("code").Value == attribute.Attribute("Name").Value);

                        // The match was found!!! Remove it!
                        if (attrToRemove != null)
                        {
                            attrToRemove.Remove();
                            modifiedCurrentAttrsDocument = true;
                        }
                    }
                }

            }
            
            return modifiedCurrentAttrsDocument;
        }

        /// <summary>
        /// Writes the installed software manifest entries, grouped by category, to the attributes file.
        /// </summary>
        public static void UpdateManifestAttributes()
        {
            if (IsLicensed())//isLicensed  not whenlicensed
            {
                if (new SoftwareManifestManager().Enabled == true)
                {
                    _logger.LogInfo("About to update the manifest attributes");
                    List<Category> pickList = new List<Category>();
                    // "Category 1: In app enabled-items:  application, frameworks, patch plugins"
                    pickList.Add(Category.APPLICATION);
                    updateDeviceAttributeFile(SW_MANIFEST, "prop.dmd.softwaremanifest.application.version", GetInstalledListByManifestCategory(pickList));
                    updateDeviceAttributeFile(SW_MANIFEST, "prop.dmd.softwaremanifest.application.buildversion", GetManifestAppCategoryVersionOrClassification("version"));
                    updateDeviceAttributeFile(SW_MANIFEST, "prop.dmd.softwaremanifest.application.classification", GetManifestAppCategoryVersionOrClassification("classification"));
                    //Get the updated Category 1 installs but use the display name override that the operator has configured during installation
                    updateDeviceAttributeFile(SW_MANIFEST, "prop.dmd.softwaremanifest.application.overrideVersion", GetInstalledListByManifestCategory(pickList, true));

                    //"Category 2: Patches"
                    pickList.Clear();
                    pickList.Add(Category.PATCH);
                    updateDeviceAttributeFile(SW_MANIFEST, "prop.dmd.softwaremanifest.patches.installed", GetInstalledListByManifestCategory(pickList));

                    //"Category 4: Workflow modules and Apps to start on app start"
                    pickList.Clear();
                    pickList.Add(Category.MODULE);
                    updateDeviceAttributeFile(SW_MANIFEST, "prop.dmd.softwaremanifest.modules.installed", GetInstalledListByManifestCategory(pickList));

                    // "Category 3: Hotfix type items:  customer hotfixes, emergency enablers, emergency disablers"
                    pickList.Clear();
                    pickList.Add(Category.ENABLER);
                    updateDeviceAttributeFile(SW_MANIFEST, "prop.dmd.softwaremanifest.enablers.installed", GetInstalledListByManifestCategory(pickList));


                    //"Category 5: content items:  border or cropping (operator fixed designs only)"
                    pickList.Clear();
                    pickList.Add(Category.BORDER);
                    updateDeviceAttributeFile(SW_MANIFEST, "prop.dmd.softwaremanifest.border.content.installed", GetInstalledListByManifestCategory(pickList));

                    //"Category 6: optical media content (operator fixed designs only)"	
                    pickList.Clear();
                    pickList.Add(Category.MUSIC);
                    updateDeviceAttributeFile(SW_MANIFEST, "prop.dmd.softwaremanifest.dvdmusic.content.installed", GetInstalledListByManifestCategory(pickList));

                    //"Category 7: product catalog items, including local photo gifting"
                    pickList.Clear();
                    pickList.Add(Category.PHOTO_GIFTING_CATALOG);
                    updateDeviceAttributeFile(SW_MANIFEST, "prop.dmd.softwaremanifest.photogifting.catalog.installed", GetInstalledListByManifestCategory(pickList));

                    //"Category 8: CMS settings plus local printer settings (anything that can be changed dynamically in the app while it
                    // is running), may contain data built up over time (e. g. scanner settings)"
                    pickList.Clear();
                    pickList.Add(Category.CMS_SETTINGS);
                    updateDeviceAttributeFile(SW_MANIFEST, "prop.dmd.softwaremanifest.cmssettings.installed", GetInstalledListByManifestCategory(pickList));

                    //Category: Others (Operator, Localization, CustomerUI, Custom) 
                    pickList.Clear();
                    pickList.Add(Category.OTHER);
                    updateDeviceAttributeFile(SW_MANIFEST, "prop.dmd.softwaremanifest.others.installed", GetInstalledListByManifestCategory(pickList));
                    _logger.LogInfo("Done updating manifest attributes");
                }   // enabled
            }
        }

        private static string GetInstalledListByManifestCategory(List<Category> category)
        {
            return GetInstalledListByManifestCategory(category, false);
        }

        /// <summary>
        /// Builds a comma separated list of the installed software of the given categories.
        /// If an override version is requested and specified for a package, that is written out,
        /// otherwise the displayable name is written out.
        /// </summary>
        /// <param name="category">the caller sends in a List<Category>.</param>
        /// <param name="checkOverrideDisplayName">if this is true, check if the packages has an override version name.</param>
        /// <returns>a comma seperated list of all the installed software that fits the categories passed in</returns>
        private static string GetInstalledListByManifestCategory(List<Category> category, bool checkOverrideDisplayName)
        {
            StringBuilder install = new StringBuilder();
            List<IManifestEntry> mInst = new SoftwareManifestManager().GetEntriesByCategory(ManifestType.Current,
                                                                                           category);
            if ((mInst == null) || (mInst.Count == 0))
            {
                return "";
            }

            foreach (IManifestEntry madeIt in mInst)
            {
                //Determine whether we should just get the override version name, or the
                // display name.
                if (checkOverrideDisplayName
                    && !string.IsNullOrWhiteSpace(madeIt.ISoftwareID.DisplayNameOverride))
                {
                    //Just write out the override version.
                    install.Append(madeIt.ISoftwareID.DisplayNameOverride);
                }
                else
                {
                    install.Append(madeIt.ISoftwareID.DisplayableName);
                }
                install.Append(",");
            }

            //Remove trailing comma
            install.Remove((install.Length- 1), 1);

            return install.ToString();
        }

        /// <summary>
        /// Populates a report of all the category 1, app version information.
        /// It looks for the application(s) with a number version (1.0.0.3), to build
        /// a report out.
        /// </summary>
        /// <param name="VersionOrClassification">pass in a string that determines which value the report should 
        /// build. You can pass in "version" or "classification" or what to see given back</param>
        /// <returns>returns empty string if nothing exists or invalid</returns>
        private static string GetManifestAppCategoryVersionOrClassification(string VersionOrClassification)
        {
            StringBuilder detailReport = new StringBuilder();
            // category is just 1.
            List<Category> pickList = new List<Category>();
            pickList.Add(Category.APPLICATION);
            List<IManifestEntry> manifestEntries =
                            new SoftwareManifestManager().GetEntriesByCategory(ManifestType.Current,
                                                                               pickList);
            if ((manifestEntries == null) || (manifestEntries.Count == 0))
            {
                return "";
            }

            foreach (IManifestEntry mie in manifestEntries)
            {
                if (VersionOrClassification.Equals("version", StringComparison.CurrentCultureIgnoreCase))
                {
                    detailReport.Append(mie.ISoftwareID.Version);
                }
                else if (VersionOrClassification.Equals("classification",StringComparison.CurrentCultureIgnoreCase))
                {
                    detailReport.Append(mie.ISoftwareID.Classification);
                }
                detailReport.Append(",");
            }
            //remove trailing comma
            if (detailReport.Length > 0)
            {
                detailReport.Remove((detailReport.Length - 1), 1);
            }

            return detailReport.ToString();


        }


        #region General methods
        /// <summary>
        /// Gets DMD version by parsing it from the config.properties file in 
        /// the DMD conf folder.
        /// </summary>	
        public static void updateDMDVersionAttribute()
        {
            updateDeviceAttributeFile(SOFTWARE, "prop.dmd.dmdversion", getDMDVersion());
        }

        public static string getDMDVersion()
        {
            String dmdVer = "Unknown";
            String searchTarget = "version=";

            String propfilePath = DMD_DIR + "\\conf\\config.properties";
            String propLine = null;
            Int32 loc = -1;
            try
            {
                StreamReader sr = new StreamReader(System.IO.File.OpenRead(propfilePath));

                while ((propLine = sr.ReadLine()) != null)
                {
                    if ((loc = propLine.IndexOf(searchTarget)) != -1)
                    {
                        // The Version is everything after version=, so break until found.
                        dmdVer = propLine.Substring(loc + searchTarget.Length);
                        break;
                    }
                }

                sr.Close();
                sr = null;

            }
            catch (Exception) {  }// If DMD is not there, yet it is way too early anyway.

            return dmdVer;
        }

        /// <summary>
        /// Takes today's time from the computer and stuffs it in the attributes file.
        /// </summary>
        public static void updateDateAttribute()
        {
            DateTime now = DateTime.UtcNow;

            string thePattern = "MM/dd/yyyy";
            string appDate = now.ToString(thePattern).ToString();

            //put the data (attribute) in the files
            updateDeviceAttributeFile(VELNETO, "prop.dmd.velneto.attrib.updatedate", appDate);
        }


        public static void updateOSVersionAttribute()
        {
            String ProductName = CONFIG.Cfg.GetString("WindowsVersion", "ProductName");
            String CurrentVersion = CONFIG.Cfg.GetString("WindowsVersion", "CurrentVersion");
            String BuildNumber = CONFIG.Cfg.GetString("WindowsVersion", "CurrentBuildNumber");
            String BuildLab = CONFIG.Cfg.GetString("WindowsVersion", "CSDVersion");

            updateDeviceAttributeFile(SOFTWARE, "prop.dmd.operating.system.type.and.version", ProductName + ' ' + CurrentVersion + "." + BuildNumber +
                                                   ' ' + BuildLab);

        }

        public static void updateCPUModelAttribute()
        {
            string lineSoughtAfter = "System Model";
            int loc;
            string sysPath = Velneto.RetailPlatform.Config.PathAccessor.Qualify(CONFIG.Cfg.GetString("SetupDiagnosticsPrivate\\", "SysSummaryPathName", ""));
            StreamReader sr = new StreamReader(System.IO.File.OpenRead(sysPath));
            string tmp = null;
            string line = sr.ReadLine();
            while (line != null)
            {
                if ((loc = line.IndexOf(lineSoughtAfter)) != -1)
                {
                    tmp = line.Substring((loc + lineSoughtAfter.Length)).Trim();
                    break;
                }
                line = sr.ReadLine();
            }
            sr.Close();
            sr = null;

            updateDeviceAttributeFile(HARDWARE, "prop.dmd.computer.type", tmp);

            string consoleName = getConsoleName();
            updateDeviceAttributeFile(HARDWARE, "prop.dmd.computer.consolename", consoleName);
        }

        public static string getConsoleName()
        {
            string consoleName = "";
            string lineSoughtAfter2 = "Console";
            int loc2;
            string sysPath2 = Velneto.RetailPlatform.Config.PathAccessor.Qualify(CONFIG.Cfg.GetString("SetupDiagnosticsPrivate\\", "SysFilePathName", ""));
            try
            {

                using (StreamReader sr = new StreamReader(sysPath2))
                {
                    string line2 = null;
                    while ((line2 = sr.ReadLine()) != null)
                    {
                        if (line2.IndexOf(lineSoughtAfter2) >= 0)
                        {
                            consoleName = line2;
                            loc2 = line2.IndexOf(":");
                            consoleName = line2.Substring(loc2 + 1).Trim();
                            break;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                _logger.LogErr("Error retrieving console name from {0}. {1}", sysPath2, ex.ToString());
            }

            return consoleName;
        }

        public static void updateMACAddress()
        {
            string macAddress = Velneto.RetailPlatform.Network.IPHelper.GetMAC();
            updateDeviceAttributeFile(HARDWARE, "prop.dmd.mac.address", macAddress);
        }
      

        public static void updateVelnetoImageAttribute()
        {
            string lineSoughtAfter3 = "Velneto Image ID:";
            int loc3;

            string sysPath3 = Velneto.RetailPlatform.Config.PathAccessor.Qualify(
                            CONFIG.Cfg.GetString("SetupDiagnosticsPrivate\\", 
                                                 "SysFilePathName",@""));
            StreamReader sr3 = new StreamReader(System.IO.File.OpenRead(sysPath3));
            string tmp3 = null;
            string line3 = sr3.ReadLine();
            while (line3 != null)
            {
                if ((loc3 = line3.IndexOf(lineSoughtAfter3)) != -1)
                {

                    tmp3 = line3.Substring((loc3 + lineSoughtAfter3.Length)).Trim();
                    break;
                }

                line3 = sr3.ReadLine();
            }
            sr3.Close();
            sr3 = null;

            updateDeviceAttributeFile(HARDWARE, "prop.dmd.os.recovery.image", tmp3);

        }


        public static void updateRRattributes()
        {
            string rrCount = null;

            if (WINXP.Equals(OSVer))
            {
                // WinXP
                rrCount = searchRRFile("RestoreCount=");
            }
            else
            {
                rrCount = searchRRRegKey(Path.Combine(XLRRRegKey, "Settings\\Usage"), "RestoreCount");
            }

            if (rrCount == null)
            {
                rrCount = "0";
            }

            _logger.LogInfo("updateRRattributes  RestoreCount=: " + rrCount);

            bool isNew = false;
            isNew = updateDeviceAttributeFile(SOFTWARE, "prop.dmd.rr.count", rrCount);
            _logger.LogInfo ("updateDeviceAttributeFile for rr.count returned : " + isNew);

            // When RrCount was initially updated and different than previous value, log an alert
            if (isNew && (rrCount != "0"))
            {
                // Log alert for Rapid Restore
                string sourceName = GetRBMAlertSourceName("KPK_SYS");
                WriteComponentAlertMsgFile(sourceName, 
                                           "PM_ST16", 
                                           "RESTORED", 
                                           "Kiosk has been restored from a Rapid Restore backup.");
            }

            if (rrCount != "0")
            {
                if (isNew)
                {
                    //Got a new restore, so update the RR date and time fields.
                    updateDeviceAttributeFile(SOFTWARE, "prop.dmd.rr.datetime", getLastRapidRestoreInfo());
                }
                else
                {
                    string lastRR = getLastRapidRestoreInfo();
                    updateDeviceAttributeFile(SOFTWARE, "prop.dmd.rr.datetime", lastRR);

                    //If the rapid restore date does not exist and we are 7, then reset the restore count to 0, because
                    //on win7 the restore count is not valid once the files get deleted
                    if (lastRR.Equals(NONE) && WIN7.Equals(OSVer))
                    {
                        try
                        {
                            Microsoft.Win32.Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Lenovo\\Rescue and Recovery\\Settings\\Usage", "RestoreCount", 0, Microsoft.Win32.RegistryValueKind.DWord);
                        }
                        catch (System.Exception ex)
                        {
                            _logger.LogWarn("updateRRattributes() cannot reset Win7 RestoreCount: " + ex.Message);
                        }
                    }

                }
            }
            else
            {
                updateDeviceAttributeFile(SOFTWARE, "prop.dmd.rr.datetime", NONE);
            }

            updateDeviceAttributeFile(SOFTWARE, "prop.dmd.last.backupf", FindLastFullRRBackup());
            updateDeviceAttributeFile(SOFTWARE, "prop.dmd.last.backupi", FindAllIncrementalRRBackups());
        }

        /// <summary>
        /// Searches the RR file for the search target, returns the value for that search
        /// </summary>
        /// <param name="searchTarget"></param>
        /// <returns> a string, or null if nothing was found</returns>
        private static String searchRRFile(String searchTarget)
        {
            String val = null;

            if (WINXP.CompareTo(OSVer) != 0)
            {
                _logger.LogErr("searchRRFile() is not supported on Windows 7 and later.");
                return null;
            }

            StreamReader sr = null;

            try
            {
                sr = new StreamReader(System.IO.File.OpenRead(G4RRFileName));
            }
            catch (System.Exception)
            {
                try
                {
                    sr = new StreamReader(System.IO.File.OpenRead(G3RRFileName));
                }
                catch (System.Exception ex)
                {
                    _logger.LogInfo("no Rapid Restore log file found. error= "+ex.Message);
                }
            }

            if (sr != null)
            {
                string line = sr.ReadLine();

                Int32 loc = -1;
                while (line != null)
                {
                    loc = line.IndexOf(searchTarget);
                    if (loc != -1)
                    {
                        val = line.Substring(loc + searchTarget.Length).Trim();
                        break;
                    }

                    line = sr.ReadLine();
                }

                sr.Close();
                sr = null;
            }
            return val;
        }

        /// <summary>
        /// Searches a registry key for the search target, and returns the value for that search
        /// </summary>
        /// <param name="searchKey"></param>
        /// <param name="searchValue"></param>
        /// <returns>null if nothing found</returns>
        private static string searchRRRegKey(String searchKey, String searchValue)
        {
            if (WINXP.CompareTo(OSVer) == 0)
            {
                _logger.LogErr("searchRRRegKey() is not supported on Windows XP.");
                return null;
            }

            String val = null;

            if (CONFIG.Cfg.KeyExists(searchKey))
            {
                val = CONFIG.Cfg.GetString(searchKey, searchValue);
            }
            else
            {
                _logger.LogInfo("no Rapid Restore registry key found");
            }

            return val;
        }
        /// <summary>
        /// Find the most recent full RR backup:
        ///    Returns the string "None" if no full backup is found
        /// </summary>
        /// <returns> a string of the format:  m/dd/yyyy hh:mm AMPM;ImageID </returns>
        private static String FindLastFullRRBackup()
        {
            String val = searchRRFileDateTime("[Backup0]");

            if (val == null)
            {
                val = NONE;
            }
            return val;
        }

        /// <summary>
        /// Finds the incremental RR backups [Backup1] through [Backup5] (and on later OS's up to 16).
        ///    Returns the string "None" if no incremental backup is found
        /// </summary>
        /// <returns>a comma separated list of the backups</returns>
        private static String FindAllIncrementalRRBackups()
        {
            String rVal = NONE;
            String backup = searchRRFileDateTime("[Backup1]");

            if (backup != null)
            {
                rVal = backup;
                backup = searchRRFileDateTime("[Backup2]");
                if (backup != null)
                {
                    rVal = rVal + "," + backup;
                    backup = searchRRFileDateTime("[Backup3]");
                    if (backup != null)
                    {
                        rVal = rVal + "," + backup;
                        backup = searchRRFileDateTime("[Backup4]");
                        if (backup != null)
                        {
                            rVal = rVal + "," + backup;
                            backup = searchRRFileDateTime("[Backup5]");
                            if (backup != null)
                            {
                                rVal = rVal + "," + backup;

                                // later OS's keep more incremental backups in the registry
                                if (WINXP.CompareTo(OSVer) != 0)
                                {
                                    for (int backupNum = 6; backupNum <= 16; backupNum++)
                                    {
                                        backup = searchRRFileDateTime(backupNum.ToString());
                                        if (backup == null)
                                        {
                                            break;
                                        }
                                        rVal = rVal + "," + backup;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return rVal;
        }

        private static String searchRRFileDateTime(String searchTarget)
        {
            String searchName = "DisplayDate";
            String searchTime = "DisplayTime";
            String searchBUName = "Name";
            String temp = null;
            String rVal = null;

            if (WINXP.CompareTo(OSVer) == 0)
            {
                //Open the RR log file and search for searchTarget;
                StreamReader sr = null;

                try
                {
                    sr = new StreamReader(System.IO.File.OpenRead(G4RRFileName));
                }
                catch (System.Exception)
                {
                    try
                    {
                        sr = new StreamReader(System.IO.File.OpenRead(G3RRFileName));
                    }
                    catch (System.Exception)
                    {
                        _logger.LogInfo("no Rapid Restore log file found");
                    }
                }

                if (sr != null)
                {
                    string line = sr.ReadLine();

                    // Backup file names are [Backup0], [Backup1] etc...
                    // Normally: 0 for full and 1-5 for incrementals

                    Int32 loc = -1;
                    while (line != null)
                    {
                        loc = line.IndexOf(searchTarget);
                        if (loc != -1)
                        {
                            // The Date and Time for the backup appears somewhere after the section
                            temp = sr.ReadToEnd();
                            break;
                        }

                        line = sr.ReadLine();
                    }

                    sr.Close();
                    sr = null;

                    // Note, All of the data we are after is in the section as well.

                    if (temp != null)
                    {
                        loc = temp.IndexOf(searchName);
                        if (loc != -1)
                        {
                            rVal = temp.Substring(loc + searchName.Length + 1).Trim();
                            loc = rVal.IndexOf(System.Environment.NewLine);
                            //truncate the return 
                            rVal = rVal.Substring(0, loc);

                        }
                        loc = temp.IndexOf(searchTime);
                        if (loc != -1)
                        {
                            //Location of where the string = searchString
                            string value = temp.Substring(loc + searchTime.Length + 1).Trim();
                            loc = value.IndexOf(System.Environment.NewLine);
                            //truncate the return 
                            value = value.Substring(0, loc);

                            rVal = rVal + " " + value;
                        }

                        loc = temp.IndexOf(searchBUName);
                        if (loc != -1)
                        {
                            //Location of where the string = searchString
                            string value = temp.Substring(loc + searchBUName.Length + 1).Trim();
                            loc = value.IndexOf(System.Environment.NewLine);
                            //truncate the return 
                            value = value.Substring(0, loc);

                            rVal = rVal + ";" + value;
                        }
                    }
                }
            }
            else
            {
                //Open the key at HKLM\Software\Lenovo\Rescue and Recovery\Backups\Local\<XLRR#>
                int indexStart = searchTarget.IndexOfAny(DIGITS);
                int indexEnd = searchTarget.LastIndexOfAny(DIGITS);

                if (indexStart >= 0 && indexEnd >= indexStart)
                {
                    String rrNum = searchTarget.Substring(indexStart, indexEnd - indexStart + 1);

                    String rrKey = Path.Combine(XLRRRegKey, "Backups\\Local", rrNum);

                    if (CONFIG.Cfg.KeyExists(rrKey))
                    {

                        String date = CONFIG.Cfg.GetString(rrKey, searchName);
                        String time = CONFIG.Cfg.GetString(rrKey, searchTime);
                        String name = CONFIG.Cfg.GetString(rrKey, searchBUName);

                        rVal = String.Format("{0} {1}{2}{3}", date, time, ";", name);
                    }
                    else
                    {
                        _logger.LogInfo("no Rapid Restore registry key found: " + rrKey);
                    }
                }
                else
                {
                    _logger.LogWarn("unrecognized search target provided - unable to read Rapid Restore registry key");
                }
            }

            return rVal;
        }

        /// <summary>
        /// Reads the last restore from the Rapid Restore engine log and the backup it was restored from.
        /// </summary>
        /// <returns>a string of the format: restore date;backup name (backup date backup time), or "None"</returns>
        private static String getLastRapidRestoreInfo()
        {
            String restoreDate = null;
            String rVal = NONE;
            String line;
            String restoreLine = null;
            String restoreLevel = null;
            int loc;
            String engineLogFile = (WINXP.CompareTo(OSVer) == 0) ? @"C:\IBMSHARE\enginepda.log" : @"C:\SWSHARE\enginepda.log";

            try
            {
                StreamReader sr = new StreamReader(engineLogFile);
                line = sr.ReadLine();
                while (line != null)
                {
                    // the last restore in the log is the one we report
                    if ((loc = line.IndexOf("RestoreContents(DriveLetter")) != -1)
                    {
                        restoreLine = line;
                    }
                    line = sr.ReadLine();
                }
                sr.Close();

                if (restoreLine != null)
                {
                    loc = restoreLine.IndexOf("Verbatim");
                    if (loc != -1 && loc > 4)
                    {
                        restoreDate = restoreLine.Substring(4, loc - 4).Trim();
                        restoreDate = ConvertDatetimeToExpectedFormat(restoreDate);
                    }

                    if ((loc = restoreLine.IndexOf("Level='")) != -1)
                    {
                        restoreLevel = restoreLine.Substring(loc + "Level='".Length, 1);
                    }
                }
            }
            catch (System.Exception)
            {
                _logger.LogInfo("no Rapid Restore (enginepda) log file found");
            }

            if (restoreDate != null && restoreLevel != null)
            {
                if (WINXP.CompareTo(OSVer) == 0)
                {
                    String searchTarget = "[Backup" + restoreLevel + "]";
                    StreamReader rrReader = null;

                    try
                    {
                        rrReader = new StreamReader(G4RRFileName);
                    }
                    catch (System.Exception)
                    {
                        try
                        {
                            rrReader = new StreamReader(G3RRFileName);
                        }
                        catch (System.Exception)
                        {
                            _logger.LogInfo("no Rapid Restore log file found");
                        }
                    }

                    if (rrReader != null)
                    {
                        String section = null;
                        line = rrReader.ReadLine();
                        while (line != null)
                        {
                            if ((loc = line.IndexOf(searchTarget)) != -1)
                            {
                                section = rrReader.ReadToEnd();
                                break;
                            }
                            line = rrReader.ReadLine();
                        }
                        rrReader.Close();

                        if (section != null)
                        {
                            if ((loc = section.IndexOf("Name")) != -1)
                            {
                                String backupName = section.Substring(loc + "Name".Length + 1).Trim();
                                loc = backupName.IndexOf(System.Environment.NewLine);
                                backupName = backupName.Substring(0, loc);
                                rVal = restoreDate + ";" + backupName;

                                if ((loc = section.IndexOf("DisplayDate")) != -1)
                                {
                                    String backupDate = section.Substring(loc + "DisplayDate".Length + 1).Trim();
                                    loc = backupDate.IndexOf(System.Environment.NewLine);
                                    backupDate = backupDate.Substring(0, loc);

                                    if ((loc = section.IndexOf("DisplayTime")) != -1)
                                    {
                                        String backupTime = section.Substring(loc + "DisplayTime".Length + 1).Trim();
                                        loc = backupTime.IndexOf(System.Environment.NewLine);
                                        backupTime = backupTime.Substring(0, loc);

                                        rVal = rVal + " (" + backupDate + " " + backupTime + ")";
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    String rrKey = Path.Combine(XLRRRegKey, "Backups\\Local", restoreLevel);

                    if (CONFIG.Cfg.KeyExists(rrKey))
                    {
                        String backupName = CONFIG.Cfg.GetString(rrKey, "Name");
                        if (backupName != null && backupName.Length > 0)
                        {
                            rVal = restoreDate + ";" + backupName;

                            String backupDate = CONFIG.Cfg.GetString(rrKey, "DisplayDate");
                            String backupTime = CONFIG.Cfg.GetString(rrKey, "DisplayTime");
                            if (backupDate != null && backupDate.Length > 0 && backupTime != null && backupTime.Length > 0)
                            {
                                rVal = rVal + " (" + backupDate + " " + backupTime + ")";
                            }
                        }
                    }
                    else
                    {
                        _logger.LogInfo("no Rapid Restore registry key found");
                    }
                }
            }

            return rVal;
        }

        /// <summary>
        /// Converts a date like "Jan 05 14:22:10 2009" to "1/5/2009 14:22 PM".
        /// </summary>
        /// <returns>the converted date, or "None" if it could not be converted</returns>
        private static String ConvertDatetimeToExpectedFormat(String datetime)
        {
            try
            {
                bool converted = false;
                int loc;

                if ((loc = datetime.IndexOf(" ")) != -1)
                {
                    String month = datetime.Substring(0, loc);
                    switch (month)
                    {
                        case "Jan": month = "1"; break;
                        case "Feb": month = "2"; break;
                        case "Mar": month = "3"; break;
                        case "Apr": month = "4"; break;
                        case "May": month = "5"; break;
                        case "Jun": month = "6"; break;
                        case "Jul": month = "7"; break;
                        case "Aug": month = "8"; break;
                        case "Sep": month = "9"; break;
                        case "Oct": month = "10"; break;
                        case "Nov": month = "11"; break;
                        case "Dec": month = "12"; break;
                        default: month = null; break;
                    }

                    if (month == null)
                    {
                        return NONE;
                    }

                    datetime = datetime.Substring(loc + 1);
                    if ((loc = datetime.IndexOf(" ")) != -1)
                    {
                        String day = datetime.Substring(0, loc);
                        if (day.Substring(0, 1) == "0")
                        {
                            day = day.Substring(1, 1);
                        }

                        datetime = datetime.Substring(loc + 1);
                        if ((loc = datetime.IndexOf(":")) != -1)
                        {
                            String hour = datetime.Substring(0, loc);
                            String amPm = (Convert.ToInt32(hour) < 12) ? "AM" : "PM";
                            if (hour.Substring(0, 1) == "0")
                            {
                                hour = hour.Substring(1, 1);
                            }

                            datetime = datetime.Substring(loc + 1);
                            if ((loc = datetime.IndexOf(":")) != -1)
                            {
                                String minute = datetime.Substring(0, loc);
                                if ((loc = datetime.IndexOf(" ")) != -1)
                                {
                                    datetime = datetime.Substring(loc + 1);
                                    String year = datetime;
                                    if (year.Length == 4)
                                    {
                                        datetime = month + "/" + day + "/" + year + " " + hour + ":" + minute + " " + amPm;
                                        converted = true;
                                    }
                                }
                            }
                        }
                    }
                }

                return converted ? datetime : NONE;
            }
            catch (System.Exception ex)
            {
                _logger.LogWarn("ConvertDatetimeToExpectedFormat(): " + ex.Message);
                return NONE;
            }
        }

        /// <summary>
        ///  Writes the printer model and serial number to the AttributesMetadata file
        /// </summary>
        public static void updatePrinterAttributes()
        {
            int printNum = 1; // the printer number we should report, based on how many printers we are talking to
            int i = 0;

            int MAXPrinters = CONFIG.Cfg.GetInt(RBMKey, "MAXPrinterAttributes", 20);

            int printCountValue;
            string devAttr = null;
            string printCount = NONE;
            string printSerial = NONE;
            string printFirmware = NONE;
            string propPath;

            // Loop through all devices and get attributes from printer devices
            IDevice[] printers = DeviceManager.DeviceManager.Instance.GetDevices(typeof(GenericPrinter.GenericPrinter));

            for (i = 0; i < printers.Length; i++)
            {
                try
                {
                    IHopPrinter epsonDev = (IHopPrinter)printers[i];

                    if (epsonDev.IsConnected)
                    {
                        // only report printers that have printed
                        printCountValue = epsonDev.PrintCount;
                        if (printCountValue <= 0)
                        {
                            continue;
                        }
                        printCount = printCountValue.ToString();

                        printSerial = epsonDev.SerialNumber;
                        if (printSerial == null || printSerial.Length == 0)
                            printSerial = NONE;

                        printFirmware = epsonDev.FirmwareVersion;
                        if (printFirmware == null || printFirmware.Length == 0)
                            printFirmware = NONE;

                        devAttr = printers[i].DeviceName;

                        propPath = string.Format("prop.dmd.printer.{0}.model", printNum);
                        updateDeviceAttributeFile(PRINTERINFO, propPath, devAttr);

                        propPath = string.Format("prop.dmd.printer.{0}.prints", printNum);
                        updateDeviceAttributeFile(PRINTERINFO, propPath, printCount);

                        propPath = string.Format("prop.dmd.printer.{0}.serialno", printNum);
                        updateDeviceAttributeFile(PRINTERINFO, propPath, printSerial);

                        propPath = string.Format("prop.dmd.printer.{0}.firmware", printNum);
                        updateDeviceAttributeFile(PRINTERINFO, propPath, printFirmware);

                        printNum++;
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogErr("Exception getting printer attributes for: " + devAttr +
                                                            " Exception= " + ex.ToString());
                }
            }// end  for loop (over printers)

            //set remaining attributes to empty values
            for (i = printNum; i <= MAXPrinters; i++)
            {
                propPath = string.Format("prop.dmd.printer.{0}.model", i);
                updateDeviceAttributeFile(PRINTERINFO, propPath, NONE);

                propPath = string.Format("prop.dmd.printer.{0}.prints", i);
                updateDeviceAttributeFile(PRINTERINFO, propPath, NONE);

                propPath = string.Format("prop.dmd.printer.{0}.serialno", i);
                updateDeviceAttributeFile(PRINTERINFO, propPath, NONE);

                propPath = string.Format("prop.dmd.printer.{0}.firmware", i);
                updateDeviceAttributeFile(PRINTERINFO, propPath, NONE);
            }
        }// end updatePrintAttributes

        /// <summary>
        /// prop.dmd.flatbedscanner.1.model - Catapult DMD wants to see the PictureMakerID as the Model and the Model Name as the model attribute
        /// </summary>
        public static void updateScannerAttributes()
        {
            int scannerCntr = 1;
            int x = 0;
            int MAXScanners = CONFIG.Cfg.GetInt(RBMKey, "MAXScannerAttributes", 1);

            string devAttr = null;
            String picMakerID = null;
            string propPath = null;

            IDevice[] IScannerDev = DeviceManager.DeviceManager.Instance.GetDevices(typeof(IScannerClient));

            //Loop through list of IScanner device objects

            for (x = 0; x < IScannerDev.Length; x++)
            {
                picMakerID = "";
                try
                {
                    devAttr = IScannerDev[x].DeviceName;
                    IScannerClient _IScannerClient = (IScannerClient)DeviceManager.DeviceManager.Instance.GetDevice(devAttr);
                    picMakerID = ((ScannerClient)_IScannerClient).GetLastScannerKioskID();


                    // Match with the configured flatbed scanners
                    string[] flatbeds = CONFIG.Cfg.GetSubKeyNames("PrintScannerCaptureDevicePrivate");
                    foreach (string flatbed in flatbeds)
                    {
                        String testString = CONFIG.Cfg.GetString("PrintScannerCaptureDevicePrivate" + @"\" + flatbed, "PictureMakerID");
                        if (picMakerID.CompareTo(testString) == 0)
                        {
                            propPath = string.Format("prop.dmd.flatbedscanner.{0}.model", scannerCntr);

                            updateDeviceAttributeFile(SCANNERINFO, propPath, picMakerID);
                            scannerCntr++;
                            break;
                        }
                    }
                }

                catch (Exception ex)
                {
                    
                    _logger.LogWarn("Exception getting flatbed scanner attributes for: " + devAttr +
                                                             " Exception= " + ex.ToString());
                }

            } // end for

            //set remaining attributes to empty values
            for (x = scannerCntr; x <= MAXScanners; x++)
            {
                propPath = string.Format("prop.dmd.flatbedscanner.{0}.model", x);
                updateDeviceAttributeFile(SCANNERINFO, propPath, NONE);
            }
        }// end updateScannerAttributes

        #endregion

        #region License Module

        /// <summary>
        /// Toggles the state of the reactivate value in SharedConfig.properties.  If true, DMD should
        /// reactivate using stored license.  If false, DMD should try and contact PlasmaNet.
        /// </summary>
        public static bool ReactivateLicense()
        {
            bool foundValue = false;

            if (!File.Exists(REACTIVATIONFILENAME))
            {
                _logger.LogErr("Reactivation file does not exist");
                return false;
            }

            String tempFileName = Path.Combine(
                Path.GetDirectoryName(REACTIVATIONFILENAME), "Copy" + Path.GetFileName(REACTIVATIONFILENAME));

            if (File.Exists(tempFileName))
            {
                File.Delete(tempFileName);
            }

            StreamReader sr = new StreamReader(REACTIVATIONFILENAME);
            StreamWriter sw = File.CreateText(tempFileName);

            String curLine = sr.ReadLine();
            while (curLine != null)
            {
                if (curLine.ToLower().IndexOf("reactivate") != -1)
                {
                    foundValue = true;
                    if (curLine.ToLower().IndexOf("false") != -1)
                    {
                        curLine = curLine.ToLower().Replace("false", "true");
                    }
                }
                sw.WriteLine(curLine);
                curLine = sr.ReadLine();
            }
            sr.Close();
            sw.Close();

            // If we found the value in the reactivate file delete the original file and copy the
            // new one to its place.  Otherwise, leave them alone.
            if (foundValue)
            {
                try
                {
                    File.Delete(REACTIVATIONFILENAME);
                    File.Copy(tempFileName, REACTIVATIONFILENAME);
                    File.Delete(tempFileName);
                }
                catch (Exception ex)
                {
                    _logger.LogErr("file exception while copying the temp activation file: " +
                    tempFileName + " to the real file: " + REACTIVATIONFILENAME + ex.ToString());
                    foundValue = false;
                }
            }

            return foundValue;
        }
        #endregion

        /// <summary>
        /// Used to update certain attributes in the AttributesMetadata file.
        /// When the value differs from the current one, the value is updated and the sync flag is set,
        /// so the attribute is uploaded to the KioskCatalog.
        /// </summary>
        /// <param name="category">2 level category, ie Hardware</param>
        /// <param name="attribute">3 level attribute, ie prop.dmd.computer.type</param>
        /// <param name="newAttrValue">New value for 3 level attribute</param>
        public static bool updateDeviceAttributeFile(string category, string attribute, string newAttrValue)
        {
            bool returnVal = false;

            if (newAttrValue == null)
            {
                return returnVal;
            }

            // If the passed in value is empty, default to NONE
            if (string.Empty == newAttrValue)
            {
                newAttrValue = NONE;
            }

            newAttrValue = newAttrValue.Replace(System.Environment.NewLine, " ");

            // Load the Attributes Metadata XML file.
            XDocument metaAttrDocument = LoadAttributesMetadataXML();

            if (metaAttrDocument != null)
            {
                // Check for cat existence.
                IEnumerable<XElement> theCatList =
                  from element in metaAttrDocument.Root.Elements("category")
                   where (string)element.Attribute("code") == category
                 select element;
                XElement theCategory = theCatList.FirstOrDefault();

                if (theCategory == null)
                {
                    // Add it
                    theCategory = new XElement("category", new XAttribute("code", category),
                                                    new XElement("attribute", new XAttribute("code", attribute),
                                                        new XAttribute("sync", "1")));
                    metaAttrDocument.Root.Add(theCategory);
                }

                // Seek out the attribute
                IEnumerable<XElement> attrQuery =
                  from element in theCategory.Elements("attribute")
                   where (string)element.Attribute("code") == attribute
                 select element;
                XElement theAttr = attrQuery.FirstOrDefault();

                // Not found, add it.
                if (theAttr == null && newAttrValue != NONE)
                {
                    theAttr = new XElement("attribute", new XAttribute("code", attribute));
                    theCategory.Add(theAttr);
                }

                // If the value passed in differs from what's avail in local Attr XML file,
                // update it and send a synch flag up as well.
                if (theAttr != null && theAttr.Value != newAttrValue)
                {
                    if (newAttrValue.Length < MAX_ATTR_VAL_CHARS)
                    {
                        theAttr.Value = newAttrValue;
                    }
                    else
                    {
                        theAttr.Value = ATTR_VAL_TOO_LONG;
                    }

                    // Set SYNC to true to stage the attribute for upload
                    try
                    {
                        theAttr.SetAttributeValue("sync", "1");
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("Exception setting sync flag for {0}. {1}", attribute, ex.ToString());
                    }

                    returnVal = SaveAttributesMetadataXML(metaAttrDocument);
                }
            }
            else
            {
                _logger.LogErr("Could not load MetadataAttributes file.");
            }

            // Application will know if the attribute file was different and updated to signal an alert.
            return returnVal;
        }

        /// <summary>
        /// Save the argument passed in as the attribute file.
        /// </summary>
        /// <param name="metadataDocument">Source attribute data to save.</param>
        /// <returns>True if saved.  Otherwise, false.</returns>
        private static bool SaveAttributesMetadataXML(XDocument metadataDocument)
        {
            bool saveSuccess = false;

            bool changeDeclaration = CONFIG.Cfg.GetBool(RBMKey, "ChangeDeclaration", false);
            String xmlEncodingString = CONFIG.Cfg.GetString(RBMKey, "Encoding", "utf-8");

            // Write out the attribute file metadata declaration, maybe changing the encoding to suit .NET environment
            metadataDocument.Declaration = new XDeclaration("1.0", xmlEncodingString.ToLower(), "yes");

            // Save to the temporary file first, saving to the attribute directory on disk directly is bad.
            saveSuccess = SaveXMLDocument(metadataDocument, DEVICE_TEMP_FILE);

            if (saveSuccess)
            {
                // Should we change the declaration to the proper value from what the .NET framework
                // would have written earlier?
                if (changeDeclaration)
                {
                    // We don't care about the return here, its just a fixup after the fact, its not 
                    // guaranteed to happen, we do the best we can and move on.
                    ChangeDeclaration(DEVICE_TEMP_FILE, Encoding.GetEncoding(xmlEncodingString), Encoding.GetEncoding("ISO-8859-1"));
                }

                // Move the temporary file to the attribute directory asap
                try
                {
                    File.Delete(DEVICE_REQUEST_FILE);
                    File.Move(DEVICE_TEMP_FILE, DEVICE_REQUEST_FILE);
                    File.Delete(DEVICE_TEMP_FILE);
                }
                catch (Exception ex)
                {
                    _logger.LogErr("updateDeviceAttributeFile, file exception on renaming attribute file from temporary file: " + ex.Message);
                    saveSuccess = false; // return false
                }
            }

            return saveSuccess;
        }

        private static bool ChangeDeclaration(string filePath, Encoding fromEncoding, Encoding toEncoding)
        {
            bool changedLine1 = false;

            if (String.IsNullOrEmpty(filePath) || fromEncoding == null || toEncoding == null)
            {
                _logger.LogErr("Cannot change declaration. One or more method parameters were null/invalid.");
                return changedLine1;
            }

            try
            {
                string[] allLines = File.ReadAllLines(filePath, fromEncoding);
                string firstLine = allLines[0].ToLower();
                if (firstLine.Contains(fromEncoding.BodyName.ToLower()))
                {
                    changedLine1 = true;
                    allLines[0] = firstLine.Replace(fromEncoding.BodyName.ToLower(),
                                                    toEncoding.BodyName.ToLower());
                }

                File.WriteAllLines(filePath, allLines, fromEncoding);
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception changing declaration for file {0}. From: {1}, To: {2}. {3}", filePath, fromEncoding.EncodingName, toEncoding.EncodingName, ex.ToString());
                changedLine1 = false;
            }

            return changedLine1;
        }

        private static bool SaveXMLDocument(XDocument xmlDocument, string path)
        {
            bool success = false;
            bool removeBOM = CONFIG.Cfg.GetBool(RBMKey, "RemoveByteOrderMarker", true);

            try
            {
                if (removeBOM)
                {
                    xmlDocument.Declaration = new XDeclaration("1.0", "utf-8", "yes");
                    using (XmlTextWriter tw = new XmlTextWriter(path, new UTF8Encoding(false)))
                    {
                        xmlDocument.Save(tw);
                    }
                }
                else
                {
                    xmlDocument.Declaration = new XDeclaration("1.0", "utf-8", "yes");
                    xmlDocument.Save(path);
                }
                success = true;
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error saving file {0}. {1}", path, ex.ToString());
                success = false;
            }

            return success;
        }

        private static XDocument LoadAttributesMetadataXML()
        {
            XDocument returnVal = null;
            try
            {
                String xmlEncodingString = CONFIG.Cfg.GetString(RBMKey, "Encoding", "utf-8");
                returnVal = LoadXMLDocument(DEVICE_REQUEST_FILE, Encoding.GetEncoding(xmlEncodingString));
            }
            catch (Exception ex)
            {
                _logger.LogWarn("Error loading attributes metadata XML document. {0}", ex.ToString());

                if (!(ex is System.Security.SecurityException))
                {
                    // it is possible that document didn't get deserialized properly due to edits or corruption
                    // recreate attr doc with only root tag and move along (overwriting file)...
                    _logger.LogInfo("Attempting to restore blank AttributesMetadata.xml file.");
                    XDocument attrDoc = new XDocument(new XElement("dmd-metadata"));
                    bool success = SaveAttributesMetadataXML(attrDoc);
                    if (success)
                    {
                        _logger.LogInfo("Successfully restored blank AttributesMetadata.xml file.");
                        returnVal = attrDoc;
                    }
                    else
                    {
                        _logger.LogErr("Failed to restore blank AttributesMetadata.xml file.");
                        returnVal = null;
                    }
                }
                else
                {
                    _logger.LogErr("Cannot attempt to restore AttributesMetadata.xml. We have a SecurityException.");
                }
            }

            return returnVal;
        }

        private static XDocument LoadXMLDocument(String path)
        {
            XDocument doc = null;
            try
            {
                doc = LoadXMLDocument(path, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return doc;
        }

        private static XDocument LoadXMLDocument(String path, Encoding enc)
        {
            XDocument doc = null;
            try
            {
                using (StreamReader sr = new StreamReader(path, enc))
                {
                    doc = XDocument.Load(sr);
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error loading XML document, {0}. Encoding: {1}. {2}", path, enc.ToString(), ex.ToString());
                throw ex;
            }
            return doc;
        }

        /// <summary>
        /// Sets all the sync flags (to upload) within the attributes file to '1';  This is used to 
        /// force an upload to the KioskCatalog of ALL attributes that are tracked in the attr file.
        /// Called on "reboot" from the PostDiagMessageStepPage.
        /// </summary>
        public static bool setAttributeSyncFlag()
        {
            bool ret = true;

            XDocument attrXmlDoc = LoadAttributesMetadataXML();
            if (attrXmlDoc != null)
            {
                try
                {
                    bool isAnySyncFlagModified = false;
                    IEnumerable<XElement> allAttributes = attrXmlDoc.Root.Descendants("attribute");

                    foreach (XElement attribute in allAttributes)
                    {
                        attribute.SetAttributeValue("sync", "1");
                        isAnySyncFlagModified = true;
                    }

                    // Save the file ONLY if we modified it.
                    if (isAnySyncFlagModified)
                    {
                        SaveAttributesMetadataXML(attrXmlDoc);
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogErr("Could not set all attribute sync flags. {0}", ex.ToString());
                    ret = false;
                }
            }
            else
            {
                _logger.LogErr("Could not set all attribute sync flags because AttributesMetadata.xml could not be loaded.");
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Sets the sync flags to '1' (to upload) within the attributes file for a particular
        /// list of devices; the list of all device attribute names to sync is comprised of the values held within
        /// the sub keys of the RBMDeviceAttributeUpdateList key.
        /// Returns null on success, an error string on failure.
        /// </summary>
        public static string setAttributeSyncForListOfDevices()
        {
            String returnString = null;
            String[] subKeys = CONFIG.Cfg.GetSubKeyNames("RBMDeviceAttributeUpdateList");

            XDocument attrXmlDoc = LoadAttributesMetadataXML();

            if ((attrXmlDoc != null) && (attrXmlDoc.Root.Elements("category").Count() > 0))
            {
                bool isAnySyncFlagModified = false;
                foreach (String key in subKeys)
                {
                    List<String> listOfDevices = new List<String>(CONFIG.Cfg.GetValueNames(Path.Combine("RBMDeviceAttributeUpdateList", key)));

                    IEnumerable<XElement> allAttributes =
                        from attribute in attrXmlDoc.Root.Descendants("attribute")
                        where listOfDevices.Contains((string)attribute.Attribute("code"))
                        select attribute;

                    foreach (XElement attribute in allAttributes)
                    {
                        try
                        {
                            attribute.SetAttributeValue("sync", "1");
                            isAnySyncFlagModified = true;
                        }
                        catch (Exception ex)
                        {
                            returnString = "Could not set sync flag for device " + (String)attribute.Attribute("code");
                            _logger.LogErr("Could not set sync flag for device {0}. {1}", (String)attribute.Attribute("code"), ex.ToString());
                        }
                    }
                } // end foreach (String key...)

                // Save the file ONLY if we modified it.
                if (isAnySyncFlagModified)
                {
                    if (SaveAttributesMetadataXML(attrXmlDoc) == false)
                    {
                        returnString = "Could not save MetadataAttributes.xml file.";
                    }
                }
            }
            else
            {
                returnString = "Could not open MetadataAttributes.xml file. Either there are no elements to update or file can't be opened.";
            }

            return returnString;
        }

        /// <summary>
        /// Retrieves the device type value from the device.type tag in LicenseRequest.xml,
        /// compares it with the configured kiosk model name, and returns true if they match.
        /// </summary>
        public static bool AuditPreLicenseResult()
        {
            bool bretval = false;
            String dev_type_value = null;
            String kioskType = CONFIG.Cfg.GetString(RBMRegistryKey, RBMModelName).ToLower();

            // Match it...pray!
            dev_type_value = ExtractLicenseValue("device.type");
            if (dev_type_value != null)
            {
                dev_type_value = dev_type_value.ToLower();
            }

            if (dev_type_value != null &&
                kioskType.Equals(dev_type_value))
            {
                bretval = true;
            }
            else
            {
                _logger.LogInfo("AuditPreLicenseResult, device code found in response file not a valid kiosk code: " + dev_type_value);
            }

            return bretval;
        }

        /// <summary>
        /// Obtain value from the LicenseRequest.xml file:
        /// </summary>
        /// <param name="key">tag to search for</param>
        /// <returns>value between tag</returns>
        public static String ExtractLicenseValue(String key)
        {
            String value = null;

            char[] buffer = new char[1000]; // 1K is max

            int loc2,loc4;

            String searchString2 = ">";
            String searchString4 = "<";

            try
            {

                StreamReader sr = new StreamReader(LICENSE_REQUEST_FILE);
                sr.Read(buffer, 0, buffer.Length);
                String content = new string(buffer);
                loc2 = content.IndexOf(key);
                if (loc2 != -1)
                {
                    loc2 = content.IndexOf(searchString2, loc2);
                    loc4 = content.IndexOf(searchString4, loc2); // starting at close of last tag!
                    value = content.Substring((loc2 + 1), (loc4 - loc2 - 1));

                }
                else
                {
                    _logger.LogInfo("ExtractLicenseValue, key: " + key + " not found in response file: " + content);
                }
                sr.Close();
            }
            catch (Exception ex)
            {
                if (ex is System.IO.FileNotFoundException)
                {
                    _logger.LogInfo("ExtractLicenseValue, file not found: " + LICENSE_REQUEST_FILE);
                }
                else
                {
                    _logger.LogInfo("ExtractLicenseValue, file exception: " + ex.Message);
                }
            }

            // null is ok here.
            return value;
        }

        //watcher is here to respond to the log scanner being 'triggered' when the log changes
        private static FileSystemWatcher _watcher = null;
        private static string _lastError = null;
        private static string[] _messagesToIgnore = null;

        /// <summary>
        /// Starts watching the DMD log on first use and returns the most recent successful communication from DMD
        /// </summary>
        public static string FindLatestSvrCommunication()
        {
            if (_watcher == null)
            {
                // prime lastSuccess
                _messagesToIgnore = CONFIG.Cfg.GetValueNames(RBMKey + "\\" + _CFG_IGNORES);
                _watcher = new FileSystemWatcher(LOGDIR, LOGNAME);
                _watcher.NotifyFilter = NotifyFilters.LastWrite;
                _watcher.Changed += new FileSystemEventHandler(_watcher_Changed);
                _watcher.EnableRaisingEvents = true;

                ScanLogFile(null);
            }

            return LastSuccess.ToString();
        }

        //called by the FileSystemWatcher when the log changes
        private static void _watcher_Changed(object sender, FileSystemEventArgs e)
        {
            // rum the scan on a worker thread
            if (!ThreadPool.QueueUserWorkItem(new WaitCallback(ScanLogFile)))
            {
                _logger.LogErr("QueueUserWorkItem failed");
                int numWorkerThreads, numCompletionPortThreads;
                ThreadPool.GetAvailableThreads(out numWorkerThreads, out numCompletionPortThreads);
                _logger.LogErr("{0} worker threads available", numWorkerThreads);
            }
        }

        // this is called on a worker thread to scan the DMD log file for status. We could skip a
        // line now and then but that'll be but a glitch in admintool status
        //Scans the dmd log for the message sent lines and the responses of the same thread; an
        //error response counts as a 'failure', any other response as a 'success'.
        private static void ScanLogFile(object ignored)
        {
            _logger.LogDebug("ScanLogFile on thread {0}", AppDomain.GetCurrentThreadId());
            if (_scanPending) // just in case
            {
                return;
            }

            bool isCommunicationOccurring = LastCommunicationSuccessful;
            lock (_dmdSendThreads)
            {
                _scanPending = true;
                _logger.LogDebug("set _scanPending=true");

                StreamReader sr = null;
                try
                {
                    FileInfo fi = new FileInfo(LOGFILENAME);
                    if (fi == null)
                    {
                        _scanPending = false;
                        return;
                    }

                    long curLength = fi.Length;
                    if (curLength < _lastFilePosition)
                    {
                        // the log may have rolled over
                        _lastFilePosition = 0;
                    }
                    else if (curLength == _lastFilePosition)
                    {
                        // nothing to do
                        _scanPending = false;
                        return; // finally clause will still fire
                    }

                    // give the DMD time to finish it's job and close the log
                    Thread.Sleep(_delay);

                    sr = new StreamReader(new FileStream(LOGFILENAME, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                    sr.BaseStream.Seek(_lastFilePosition, SeekOrigin.Begin);
                    while (!sr.EndOfStream)
                    {
                        string logLine = sr.ReadLine();
                        if (!sr.EndOfStream)
                        {
                            // paste together lines with only CR
                            int next = sr.Peek();
                            if (next != '2')
                            {
                                logLine += sr.ReadLine();
                            }
                        }
                        // Some error messages are written without a thread defined,
                        // so such lines are skipped as malformed.

                        string[] items = logLine.Split(new char[] { ',', '[', ']' });
                        if (items == null || items.Length < 4)
                        {
                            _logger.LogDebug("ScanLogFile encountered malformed line: {0}", logLine);
                        }
                        else
                        {
                            // thread ->  date/time. A new transfer is logged with the same thread ID.
                            string timestamp = items[0];
                            string threadID = items[2];

                            //look for send
                            if (logLine.IndexOf("Message sent") > 0)
                            {
                                //track thread id
                                _dmdSendThreads[threadID] = timestamp;
                            }
                            else
                            {   //look for response
                                if (_dmdSendThreads.ContainsKey(threadID) == true)
                                {
                                    // if in progress thread done
                                    DateTime stamp = DateTime.Parse((string)_dmdSendThreads[threadID]);
                                    if (logLine.IndexOf("ERROR") > 0)
                                    {
                                        //Some errors we should really ignore. so loop
                                        //through the messages to ignore; if we find a match
                                        //the failure time is not updated.
                                        bool isOfInterest = true;
                                        if (_messagesToIgnore != null &&
                                            0 < _messagesToIgnore.Length)
                                        {
                                            for (int count = 0; count < _messagesToIgnore.Length; count++)
                                            {
                                                if (logLine.IndexOf(_messagesToIgnore[count]) > 0)
                                                {
                                                    isOfInterest = false;
                                                    _logger.LogDebug("Ignoring-->{0}", logLine);
                                                    break;
                                                }
                                            }
                                        } // end found error message to ignore

                                        if (isOfInterest == true)
                                        {
                                            LastFailure = stamp;
                                            _lastError = logLine.Substring(logLine.IndexOf("ERROR") + 6);
                                        }
                                    }
                                    else
                                    {
                                        LastSuccess = stamp;
                                    }
                                    //stop tracking thread
                                    _dmdSendThreads.Remove(threadID);
                                } // end this thread id is tracked
                            } // end response

                            _lastFilePosition = sr.BaseStream.Position;
                        } // log line is well formed ?

                    } // log has end of stream text on it

                } // end good try
                catch (Exception ex)
                {
                    _logger.LogErr("ScanLogFile: exception {0}", ex.Message);
                }
                finally
                {
                    _scanPending = false;
                    if (sr != null)
                    {
                        sr.Close();
                    }
                }
            }

            bool isStillCommunicating = LastCommunicationSuccessful;
            if (isStillCommunicating != isCommunicationOccurring)
            {
                // the status changed, so raise event
                RaiseConnectivityChange(isStillCommunicating);
            }
        }// end method

        /// <summary>
        /// returns the time of the most recently known successful DMD communication
        /// </summary>
        //if the log is not watched yet, it runs the FindLatestSvrCommunication() method to find
        //the last success and then returns it.
        public static System.DateTime LastSuccess
        {
            get
            {
                if (_watcher == null)
                {                    
                    FindLatestSvrCommunication();
                }

                return _lastSuccess;
            }

            set
            {
                // To prevent multi-threaded running this only moves foward in time
                if (value > _lastSuccess)
                {
                    _logger.LogDebug("Changing LastSuccess from {0} to {1}", _lastSuccess, value);
                    _lastSuccess = value;
                }
            }
        }

        /// <summary>
        ///returns the time of the most recently known server communication failure
        /// </summary>
        //if the log is not watched yet, it runs the FindLatestSvrCommunication() method to find
        //the last success and the last failure, and then returns the failure.
        public static System.DateTime LastFailure
        {
            get
            {
                if (_watcher == null)
                {
                    FindLatestSvrCommunication();
                }

                return _lastFailure;
            }

            set
            {
                // To prevent multi-threaded running this only moves foward in time
                if (value > _lastFailure)
                {
                    _logger.LogWarn("Changing LastFailure from {0} to {1}", _lastFailure, value);
                    _lastFailure = value;
                }
            }
        }

        private static int SendCommandAndGetResult(string cmd)
        {
            string kNumber = CONFIG.Cfg.GetString(RetailerSettings + Slash + RetailerKioskKey, KNumber);
            string countryCode = CONFIG.Cfg.GetString(RetailerSettings + Slash + RetailerInfoKey, CountryCode);
            _cctResult = (int)CAT_ERROR_NOT_SET;
            _cctDone.Reset();
            connT = GetConfiguredConnectionThread();
            // Define the callback method. This event is raised after the connection thread
            // has completed its work.
            ConnectionHandler handler = Callback_ConnectionStatus;
            connT.ConnectionStatus += handler;
            // Get the RBM Registry Values and apply them to the thread.
            String _rmPropHost = CONFIG.Cfg.GetString(RBMValuesKey, RBMServerKey);
            String _rmPropPort = CONFIG.Cfg.GetString(RBMValuesKey, RBMPortKey);
            connT.setHostName(_rmPropHost);
            connT.setHostPort(_rmPropPort);
            connT.setCountryCode(countryCode);
            connT.setKNumber(kNumber);
            connT.setCommand(cmd);

            // After this object is created and the method to raise the event is assigned to the thread
            // we start the activity.
            connT.Start();

            // Wait for the thread to complete, then remove the handler as it is a one off case.
            _cctDone.WaitOne();
            connT.ConnectionStatus -= handler;

            try
            {
                if (cmd.Equals(CatapultConnectionThread.CMD_PRELICENSE))
                {
                    if ((_cctResult == (int)CAT_ERROR_NO_ERROR) || (_cctResult == (int)CAT_ERROR_REGISTERED))
                    {
                        string banner = connT.getRetailerBannerName();
                        
                        if(!string.IsNullOrEmpty(banner))
                            CONFIG.Cfg.SetString(RBMValuesKey + Slash, RBMBannerKey, banner);

                        String storeId = connT.getRetailerStoreID();
                        if (!string.IsNullOrEmpty(storeId))
                            CONFIG.Cfg.SetString(RBMValuesKey + Slash, RBMStoreIDKey, storeId);
                    }
                }// end if command was PreLicense
            }
            catch (Exception)
            {
                if (cmd == null)
                {
                    cmd = "NotDefined";
                }

                _logger.LogErr("Exception denoting Banner and Store on Command=" + cmd);
            }

            return _cctResult;
        }

        private static bool IsFoundDevice(string deviceName)
        {
            //Checks for a deviceNode with the specified deviceName.  If found returns true
            // otherwise, returns false
            string[] devices = CONFIG.Cfg.GetValueNames(_CFG_FOUND_DEVICES);
            List<string> deviceList = new List<string>(devices);
            return deviceList.Contains(deviceName);
        }

        /// <summary>
        /// Call back method to be used by the CatapultConnectionThread, just tuck the result code
        /// into the Result and set the done event to unblock the thread
        /// that is waiting for this to occur.
        /// </summary>
        /// <param name="controller">connection thread that manage the, catapult session.</param>
        /// <param name="info">the connection event data for status reporting.</param>
        private static void Callback_ConnectionStatus(object controller, ConnectionEventArgs info)
        {
            _cctResult = info.resultCode;
            _cctDone.Set();
        }

        //This static method takes the string in, finds the sync attribute within the line
        //and replaces whatever the value is with '1', meaning it needs to be
        //sent through when ready
        private static string SetSyncFlag(string currentLine)
        {
            string synctxt = "sync=";
            int loc;

            //Set the sync flag to 1
            if ((loc = currentLine.IndexOf(synctxt)) != -1)
            {
                currentLine = currentLine.Substring(0, (loc + synctxt.Length + 1)) + "1" +
                                                       currentLine.Substring(loc + synctxt.Length + 2);
            }
            else
            {
                //there was no sync in the line, so id suggest to report it to the logfile
                _logger.LogWarn("SetSyncFlag failed on line: " + currentLine);
            }
            return currentLine; //return the changed back to the calling method
        }

        //Determines if there was more recently a success or a failure
        //Returns the most recent DateTime stamp for the server communication
        public static DateTime LastCommunicationAttempt
        {
            get
            {
                return (((LastSuccess > LastFailure) == true) ? LastSuccess : LastFailure);
            }
        }

        //Determines if the last communication attempt was a success
        //returns true if yes, and false if not.
        public static bool LastCommunicationSuccessful
        {
            get
            {
                return (LastSuccess > LastFailure);
            }
        }

        //gets the last error that occurred in the last proessing attempt
        public static string LastCommunicationError
        {
            get
            {
                if (_watcher == null)
                {
                    FindLatestSvrCommunication();
                }

                return _lastError;
            }

            set
            {
                //this is no longer a read-only, to allow it to be cleared  by XML Parser
                _logger.LogErr("Setting LastCommunicationError to {0}", value);
                _lastError = value;
            }
        }

        /// <summary>
        /// temporary method for developer tests
        /// </summary>
        /// <param name="args">ignored</param>
        public static void Main(String[] args)
        {
            Console.WriteLine("DMD {0} running", IsDMDRunning ? "is" : "is not");
            System.Threading.Thread.Sleep(-1);
        }
        #region Message key and license key
        /// <summary>
        /// Returns an appropriate tag for a given error.
        /// </summary>
        /// <param name="theError">IN the error code.</param>
        /// <returns>the db tag for the error.</returns>
        public static String GetDBTagFromError(int theError)
        {
            string ret = null;
            switch (theError)
            {
                case (int)CAT_ERROR_NO_ERROR:
                    ret = "Common.OK";
                    break;
                case (int)CAT_ERROR_BAD_RESULT:
                    ret = "Common.UnknownError";
                    break;
                case (int)CAT_ERROR_NO_SVR_ENTRY:
                    ret = "REMOTE_MANAGEMENT_FAIL_INVALID";
                    break;
                case (int)CAT_ERROR_REGISTERED:
                    ret = "REMOTE_MANAGEMENT_FAIL_ALREADY_LICENSED";
                    break;
                case (int)CAT_ERROR_SVR_CONNECT:
                    ret = "REMOTE_MANAGEMENT_SERVER_ERROR";
                    break;
                case (int)CAT_ERROR_SVR_ERROR:
                    ret = "REMOTE_MANAGEMENT_LICENSE_FAILURE";
                    break;
                case (int) CAT_ERROR_NO_LICENSES:
                    ret = "REMOTE_MANAGEMENT_NO_LICENSES_LBL";
                    break;
                case (int)CAT_ERROR_NO_BANNER_ENTRY:
                    ret = "REMOTE_MANAGEMENT_INVALID_BANNER_LBL";
                    break;
                case (int)CAT_TIMEOUT:
                    ret = "REMOTE_MANAGEMENT_TIMEOUT";
                    break;

            }
            return ret;
        }


        /// <summary>
        /// Called once the kiosk has been licensed: enables RBM and the RBM Alarm Monitor.
        /// </summary>
        /// <param name="theLogger"></param>
        public static void SetConfigInfoOnLicense(LoggingHelper theLogger)
        {
            try
            {
                theLogger.LogInfo(" Successfully licensed, enabling RBM Alarm Monitor.");
                RBMHelper.Enabled = true;
                EnableRBMAlarmMonitor();
            }
            catch (Exception ex)
            {
                theLogger.LogInfo("Exception while enabling RBM Alarm Monitor: " + ex.ToString());
            }
        }



        /// <summary>
        /// Setup the secondary alarm queue in the configuration.
        /// </summary>
        public static void EnableRBMAlarmMonitor()
        {
            try
            {
                CONFIG.IConfigSet csm = CONFIG.ConfigManager.Instance;
                string queue = CONFIG.Cfg.GetString(RBMKey, "alarmQueueName", ".\\private$\\secondaryrbmalarmq");
                string key = "SecondaryAlarmQs";

                string queue1 = key + @"\" +
                   "SecondaryRBMAlarmQ";
                _logger.LogInfo(" setting keyName= " + key
                    );
                _logger.LogInfo(" setting queueName= " + queue);
                bool bSuccess = ((CONFIG.IConfigSetWriter)csm).CreateSubKey("SecondaryAlarmQueues",
                    key);
                if (bSuccess == false)
                {
                    _logger.LogInfo(" FAILED setting keyName= " + key);
                }
                bSuccess = CONFIG.Cfg.SetString("SecondaryAlarmQueues",
                    queue1,
                    queue );
                if (bSuccess == false)
                {
                    _logger.LogInfo(" FAILED setting queueName= " + queue);
                }
            }

            catch (Exception ex)
            {
                _logger.LogInfo("Exception in EnableRBMAlarmMonitor setting configuration data: " + ex.ToString());

            }
        }

        public static string SecondaryRBMAlarmQ
        {
            get
            {
                if (CONFIG.Cfg.ValueExists("SecondaryAlarmQueues\\SecondaryAlarmQs", "SecondaryRBMAlarmQ"))
                {
                    return CONFIG.Cfg.GetString("SecondaryAlarmQueues\\SecondaryAlarmQs", "SecondaryRBMAlarmQ");
                }

                return null;
            }
        }
        
        /// <summary>
        /// Pre-licenses and then licenses the kiosk with the RM server; on success RBM is enabled.
        /// </summary>
        /// <returns>the result code of the last command sent</returns>
        public static int QuietlyLicense()
        {
            int result = -1;

            result = SendCommandAndGetResult(CatapultConnectionThread.CMD_PRELICENSE);
            if (result == (int)CAT_ERROR_NO_ERROR)
            {
                result = SendCommandAndGetResult(CatapultConnectionThread.CMD_LICENSE);
                if (result == (int)CAT_ERROR_NO_ERROR)
                {
                    SetConfigInfoOnLicense(_logger);
                }
            }
            return result;
        }

        /// <summary>
        /// Deactivates the license if the pre-license reports that the kiosk is already registered.
        /// </summary>
        /// <returns>the result code of the last command sent</returns>
        public static int QuietlyDeactivateLicense()
        {
            int result = -1;
            result = SendCommandAndGetResult(CatapultConnectionThread.CMD_PRELICENSE);
            if (result == (int)CAT_ERROR_REGISTERED)
            {
                result = SendCommandAndGetResult(CatapultConnectionThread.CMD_DEACTIVATE);
            }
            return result;
        }

        /// <summary>
        /// Use this method to test the connection with 
        /// the rm server
        /// </summary>
        /// <returns>true on success, false on failure</returns>
        public static bool TestConnection()
        {
            int result = -1;

            result = SendCommandAndGetResult(CatapultConnectionThread.CMD_TEST_CONNECTION);

            return result == (int)CAT_ERROR_NO_ERROR;
        }

        /// <summary>
        /// Retrieves the date and time from the HTTP header of the RM server. If the local time
        /// differs by more than the allowed drift in minutes, the local OS date and time is set.
        /// </summary>
        public static void SynchronizeTime()
        {
            string url = "";

            try
            {
                //Check to see if Timesync is Enabled
                bool TimeSyncEnabled = CONFIG.Cfg.GetBool(RBMKey, "TimeSyncEnabled", true);

                if (TimeSyncEnabled)
                {
                    url = CONFIG.Cfg.GetString(RBMValuesKey, RBMServerKey, "http://rbm-server.example");

                    int timeoutInMs = CONFIG.Cfg.GetInt(RBMKey, "TimeSyncTimeoutInMilliseconds", 10000);

                    // Ask for a request to the RBM Server for HTTP Header (Date portion only) and unmarshall it into something useful
                    System.Net.WebRequest wr = System.Net.WebRequest.Create(url);
                    wr.Timeout = timeoutInMs;
                    System.Net.WebResponse resp = wr.GetResponse();
                    resp.Close();

                    DateTime dt = DateTime.Now;
                    DateTime responseTime = new DateTime();
                    foreach (String s in resp.Headers)
                    {
                        if (s.Equals("Date"))
                        {
                            responseTime = DateTime.Parse(resp.Headers[s]);
                            break;
                        }
                    }

                    double driftTolerance = CONFIG.Cfg.GetDouble(RBMKey, "TimeSyncDriftAllowedInMinutes", 15);
                    DateTime latest = responseTime.AddMinutes(driftTolerance);
                    DateTime earliest = responseTime.Subtract(TimeSpan.FromMinutes(driftTolerance));

                    //Compare them. If the local time is outside the allowed drift, set the local time.
                    if (dt.CompareTo(latest) > 0 || dt.CompareTo(earliest) < 0)
                    {//Time needs to be synced. Set the local time.
                        SystemTime st = new SystemTime();

                        st.Year = Convert.ToUInt16(responseTime.Year);
                        st.Month = Convert.ToUInt16(responseTime.Month);
                        st.Day = Convert.ToUInt16(responseTime.Day);
                        st.Hour = Convert.ToUInt16(responseTime.Hour);
                        st.Minute = Convert.ToUInt16(responseTime.Minute);
                        st.Second = 0;
                        st.Millisecond = 0;

                        _logger.LogInfo("System Time synchronized with RBM Server {0}.  Old time: {1}, New Time {2}", url, dt, responseTime);
                        SetLocalTime(ref st);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception synchronizing the time with RBM Server {0}.  Exception: {1}", url, ex.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Create the alert file writer for the given temporary file.
        /// </summary>
        /// <param name="fileNameTempLocation">the temporary file the alert is written to</param>
        /// <returns>the mock writer if one was supplied, otherwise a new RBMAlertStreamWriter</returns>
        internal static IRBMAlertStreamWriter CreateRBMAlertStreamWriter( string fileNameTempLocation)
        {
            if (NewRBMAlertStreamWriter != null)
                return NewRBMAlertStreamWriter;

            return (new RBMAlertStreamWriter(fileNameTempLocation));
        }

        /// <summary>
        /// For debug/testing purposes, allow a mock object to be supplied.
        /// </summary>
        internal static IRBMAlertStreamWriter NewRBMAlertStreamWriter { get; set; }

        internal static int MAX_RBM_ALERT_MSG_PARAM_VALUE_LEN = 512;

        internal static string MaybeClipRBMAlertMsgParameterValue(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                str = str.Replace(Convert.ToChar(0).ToString(), "");
            }
            
            if (string.IsNullOrEmpty(str) || str.Length <= MAX_RBM_ALERT_MSG_PARAM_VALUE_LEN)
            {
                return str;
            }
            
            return str.Substring(0, MAX_RBM_ALERT_MSG_PARAM_VALUE_LEN - 3) + "...";
        }

      /// <summary>
      ///  Sends an arp packet to get the MAC address of the gateway
      /// </summary>
       public static void UpdateRouterMacAddress()
       {

           string gatewayIP = IPHelper.GetGateway();
           IPAddress IP = IPAddress.Parse(gatewayIP);
           byte[] macAddr = new byte[6];
           uint macAddrLen = (uint)macAddr.Length;

           Int32 dest = BitConverter.ToInt32(IP.GetAddressBytes(), 0);

           Int32 result = SendARP(dest, 0, macAddr, ref macAddrLen);

           if (result != 0)
               _logger.LogErr("Error sending arp command.");
           
           string gatewayMacAddress = macAddr.Aggregate("", (finalStr, curByte) => { finalStr += curByte.ToString("x2"); return finalStr; });
           updateDeviceAttributeFile(HARDWARE, "prop.dmd.router.mac.address", gatewayMacAddress);
            _logger.LogDebug("Gateway IP: {0}, Gateway MAC: {1}", gatewayIP, gatewayMacAddress);

       }

        /// <summary>
        /// Populates a report of all the RBM Content Scheduled Tasks.
        /// It looks for the <schedule id ..."> value in the ScheduledRules.xml file to build
        /// the report
        /// </summary>
        /// <returns>returns list of Schedule Ids</returns>
        private static string parseRBMRulesIds()
        {
            
            String strRet = null;

            if (File.Exists(SCHEDULEDRULESFILENAME))
            {
                try
                {
                    //Open the schedule file
                    XElement schedule = XDocument.Load(SCHEDULEDRULESFILENAME).Root;
                    //check for tasks installed
                    IEnumerable<XElement> schedules = from el in schedule.Elements()
                                                      where el.Name.ToString() == "schedule"
                                                      select el;

                    if (schedules.Count() > 0) //process only if tasks exists
                    {
                        foreach (XElement sch in schedules)//parse each task
                        {
                            if (strRet == null)
                            {
                                strRet = sch.Attribute("Id").Value.ToString();
                            }
                            else
                            {
                                strRet += String.Format(",{0}", sch.Attribute("Id").Value.ToString());
                            }
                        }
                    }
                    else
                    {
                        strRet = NO_SCHEDULES;
                    }


                }
                catch (Exception ex)
                {
                    _logger.LogErr("Exception getting RBM schedule id attributes from: " + SCHEDULEDRULESFILENAME +
                                                                            "\nException= " + ex.ToString());
                    strRet = UNREADABLE;
                }

            }
            if (strRet == null)
            {
                strRet = UNREADABLE;
            }
            return strRet;
        }



        private string _CF = CF;
        private string _SM = SM;
        private string _SD = SD;
        private string _SDMMC = SDMMC;
        private string _MINISD = MINISD;
        private string _XD = XD;
        private string _MS = MS;
        private string _MICROSD = "MicroSD";

        /// <summary>
        /// Check for Device Health Check ability, first per device (IAddHealthCheckInfoForRBM), then check
        /// a printer interface, then a receipt printer, then for scanner, DSC and CD/DVD devices.  Long chain of if/then.
        /// </summary>
        /// <param name="devName"></param>
        /// <param name="devInfo"></param>
        /// <param name="paramElementCodes"></param>
        /// <param name="paramElementValues"></param>
        private void CheckDeviceType(string devName,
                                     string devInfo,
                                     List<string> paramElementCodes, List<string> paramElementValues)
        {

            try
            {
                IDevice dh2 = DeviceManager.DeviceManager.Instance.GetDevice(devName);

                if (dh2 != null)
                {
                    if (dh2 is IAddHealthCheckInfoForRBM)
                    {
                        // This the new method for preferred reporting - any device can implement 'IAddHealthCheckInfoForRBM'
                        IAddHealthCheckInfoForRBM ahci = dh2 as IAddHealthCheckInfoForRBM;
                        ahci.AddHealthCheckInfo(paramElementCodes, paramElementValues);
                    }
                    else
                    {
                        IHopPrinter epsonDev = null;
                        try
                        {
                            epsonDev = dh2 as IHopPrinter;

                            _hasPrinter |= (epsonDev != null);
                            int printCount = epsonDev.PrintCount;
                            String printCountStr = printCount != -1 ?  printCount.ToString()  :  "Unknown";

                            paramElementCodes.Add("printer.count");
                            paramElementValues.Add(printCountStr);

                            String printSerial = epsonDev.SerialNumber;
                            if (printSerial == null || printSerial.Length == 0)
                                printSerial = NONE;
                            paramElementCodes.Add("printer.serialno");
                            paramElementValues.Add(printSerial);

                            String printFirmware = epsonDev.FirmwareVersion;
                            if (printFirmware == null || printFirmware.Length == 0)
                                printFirmware = NONE;
                            paramElementCodes.Add("printer.firmware");
                            paramElementValues.Add(printFirmware);

                            String tmp = epsonDev.PrinterModel;
                            if (string.IsNullOrEmpty(tmp))
                                tmp = "NONE";
                            paramElementCodes.Add("printer.model");
                            paramElementValues.Add(tmp);

                            IHopPrinterColorSensors hpcs = epsonDev as IHopPrinterColorSensors; // Null on unsupported printers
                            if (hpcs != null)
                            {
                                hpcs.AddRBMHealthCheckInfoForColorSensors(paramElementCodes, paramElementValues);
                            }

                            /////////////////////////////////////////////////////////////
                            // Here is where we are retrieving the paper remaining data
                            // for Catapult, directly from the printer configuration.
                            /////////////////////////////////////////////////////////////
                            string printerName = epsonDev.PhysicalPrinterName;
                            EPXCONFIGLib.IEpxConfig EpxConfig = null;
                            String media_donorRemaining = null;
                            String media_donorSecondRemaining = null;

                            try
                            {
                                EpxConfig = new EPXCONFIGLib.EpxConfigClass();

                                /////
                                // Donor 1
                                int retValue = -1;
                                try
                                {
                                    retValue = (int)EpxConfig.GetValue("\\COMPONENTS\\MISC\\EpxHopMgr\\LowMediaWarning\\" + printerName + "\\RemainingPercentageDonor");
                                    if (retValue >= 0)
                                    {
                                        media_donorRemaining = retValue.ToString();
                                    }
                                }
                                catch { }
                                /////
                                // Donor 2
                                try
                                {
                                    retValue = (int)EpxConfig.GetValue("\\COMPONENTS\\MISC\\EpxHopMgr\\LowMediaWarning\\" + printerName + "\\RemainingPercentageDonor2");
                                    if (retValue >= 0)
                                    {
                                        media_donorSecondRemaining = retValue.ToString();
                                    }
                                }
                                catch { }
                            }
                            catch (Exception ex)
                            {
                                _logger.LogErr("Exception creating EpxConfig COM object: " + ex.ToString());
                            }

                            if (media_donorRemaining != null)
                            {
                                // Put paper % into RBM.
                                paramElementCodes.Add("printer.media.donor.percent"); 
                                paramElementValues.Add(media_donorRemaining);

                            }

                            if (media_donorSecondRemaining != null)
                            { 
                                // Put paper % into RBM.
                                paramElementCodes.Add("printer.media.donor.percent.2"); 
                                paramElementValues.Add(media_donorSecondRemaining);
                            }



                            // Call Release for COM object once we are done
                            if (EpxConfig != null)
                            {
                                try
                                {
                                    while (Marshal.ReleaseComObject(EpxConfig) > 0) ;
                                }
                                catch (Exception ex)
                                {
                                    _logger.LogErr("Exception releasing EpxConfig COM object: " + ex.Message);
                                }                                
                            }


                            // report EPLP data if possible
                            try
                            {
                                IHopPrinterEPLPConsumablesInfo epc = epsonDev as IHopPrinterEPLPConsumablesInfo;
                                if(epc != null)
                                {
                                    epc.AddRBMHealthCheckInfoForEPLPConsumables(paramElementCodes, paramElementValues);
                                }
                            }
                            catch { }// probably not supported
                            return;
                        }
                        catch (Exception)
                        {
                            if (epsonDev != null)
                                return; // don't try again assuming this device should be alarmed
                        }

                        if (epsonDev == null)
                        {
                            // If it is a receipt printer device, report its model and firmware
                            IReceiptPrinterDevice rpd = null;
                            try
                            {
                                rpd = dh2 as IReceiptPrinterDevice;
                                if (rpd != null)
                                {
                                    string receiptprinterName = Velneto.RetailPlatform.Config.Cfg.GetString("DeviceManager" + @"\" + devName + @"\", "ValueDatastore"); // this has the root
                                    String fullPath = receiptprinterName + @"\LastReceiptPrinterDeviceFound\";
                                    String receiptPrinterModel = Velneto.RetailPlatform.Config.Cfg.GetString(fullPath, "PrinterModel");
                                    String receiptPrinterFirmwareVer = Velneto.RetailPlatform.Config.Cfg.GetString(fullPath, "PrinterFirmware");

                                    if (receiptPrinterModel != null)
                                    {
                                        paramElementCodes.Add("printer.model");
                                        paramElementValues.Add(receiptPrinterModel);
                                    }
                                    if (receiptPrinterFirmwareVer != null)
                                    {
                                        paramElementCodes.Add("printer.firmware");
                                        paramElementValues.Add(receiptPrinterFirmwareVer);
                                    }

                                    return;
                                }
                            }
                            catch { }// Not a receipt printer

                        } // end if receipt printer device


                    } // end of if not IAddHealthCheckInfoForRBM
                } // end if device != null
            }
            catch (Exception)
            {
                // No devices exist yet, ignore and move onto the next option.
            }

            if (devName.Equals("PRINTSCANNERDEVICE"))
            {
                _hasScanner = true;
            }

            if (devName.Equals("CAMERACARDREADERDEVICE"))
            {
                parseDSCInfo(devInfo);
            }

            if (devName.Equals("CDWRITERDEVICE"))
            {
                parseCDDVDInfo(devInfo);
            }

            if (devName.Equals("DVDAUTOLOADERDEVICE"))
            {
                updateDeviceAttributeFile(HARDWARE, "prop.dmd.autoloader", devInfo);
            }

            if (devName.Equals("CDAUTOLOADERDEVICE"))
            {
                updateDeviceAttributeFile(HARDWARE, "prop.dmd.autoloader", devInfo);
            }
        }

        private void parseDSCInfo(String devInfo)
        {
            //"CF Type I cards"
            //"SmartMedia cards"
            //"SD or MMC cards"
            //"Mini SD cards"
            //"MicroSD cards"
            //"xD type M and xD type H cards"
            //"Memory Stick, MemoryStick DUO, MSDOPRO cards";

            _logger.LogWarn(  "parseDSCInfo: devInfo={0}",  devInfo );

            _CF = CONFIG.Cfg.GetString(CAMERCARDCONFIGPATH, CF_MEDIA_DESC, "");
            _SM = CONFIG.Cfg.GetString(CAMERCARDCONFIGPATH, SMARTMEDIA_DESC, "");
            _SD = CONFIG.Cfg.GetString(CAMERCARDCONFIGPATH, SD_MMC_DESC, "");
            _SDMMC = CONFIG.Cfg.GetString(CAMERCARDCONFIGPATH, SD_MMC_RSMMC_DESC, "");
            _MINISD = CONFIG.Cfg.GetString(CAMERCARDCONFIGPATH, MINI_SD_DESC, "");
            _XD = CONFIG.Cfg.GetString(CAMERCARDCONFIGPATH, XD_MEDIA_DESC, "");
            _MS = CONFIG.Cfg.GetString(CAMERCARDCONFIGPATH, MEM_STICK_DESC, "");
            _MICROSD= CONFIG.Cfg.GetString(CAMERCARDCONFIGPATH, MICRO_SD_DESC, "");

            string[] readerInfo = null;
            if( devInfo != null)
                readerInfo = devInfo.Split(new char[] { '\n' });

            if (readerInfo != null && readerInfo.Length > 0)
            {
                String[] thisReaderInfo = null;

                for (int x = 0; x < readerInfo.Length; x++)
                {
                    if( readerInfo[x] != null )
                        thisReaderInfo = readerInfo[x].Split(new char[] { });
                    
                

                    if (thisReaderInfo != null & thisReaderInfo.Length > 2)
                    {
                        _logger.LogWarn(  "parseDSCInfo: infoDetail={0},{1}", thisReaderInfo[1], thisReaderInfo[2]);
                        String s1 = thisReaderInfo[1];
                        if (s1 == _CF)
                        {
                            updateDeviceAttributeFile(CARDREADER, "prop.dmd.cr.cf", thisReaderInfo[2]);
                        }
                        else if (s1 == _SM)
                        {
                            updateDeviceAttributeFile(CARDREADER, "prop.dmd.cr.sm", thisReaderInfo[2]);
                        }
                        else if (s1 == _SD)
                        {
                            updateDeviceAttributeFile(CARDREADER, "prop.dmd.cr.sd", thisReaderInfo[2]);
                        }
                        else if (s1 == _SDMMC)
                        {
                            updateDeviceAttributeFile(CARDREADER, "prop.dmd.cr.sd", thisReaderInfo[2]);
                        }
                        else if (s1 == _MINISD)
                        {
                            updateDeviceAttributeFile(CARDREADER, "prop.dmd.cr.minisd", thisReaderInfo[2]);
                        }
                        else if (s1 == _XD)
                        {
                            updateDeviceAttributeFile(CARDREADER, "prop.dmd.cr.xd", thisReaderInfo[2]);
                        }
                        else if (s1 == _MS)
                        {
                            if (thisReaderInfo.Length == 3)
                            {
                                updateDeviceAttributeFile(CARDREADER, "prop.dmd.cr.ms",
                                                          thisReaderInfo[2]);
                            }
                            else if (thisReaderInfo.Length == 4)
                            {
                                updateDeviceAttributeFile(CARDREADER, "prop.dmd.cr.ms",
                                                          thisReaderInfo[3]);
                            }
                        }
                        else if (s1 == _MICROSD)
                        {
                            updateDeviceAttributeFile(CARDREADER, "prop.dmd.cr.microsd", thisReaderInfo[2]);
                        }
                        // else match not found.
                    } // good line read for card type

                    thisReaderInfo = null;
                }// end for a given card reader
            }// end read good and info exists for card readers.

        }//end method

        private void parseCDDVDInfo(String devInfo)
        {
            string[] readerInfo = null;
            if (devInfo != null)
                readerInfo = devInfo.Split(new char[] { '\n' });

            if (readerInfo != null && readerInfo.Length > 0)
            {
                // First drive
                if (readerInfo[0] != null && readerInfo[0].Length > 0)
                {
                    updateDeviceAttributeFile(HARDWARE, "prop.dmd.cdr.1.model", readerInfo[0]);
                }

                // Second drive
                if (readerInfo.Length > 1 && readerInfo[1] != null && readerInfo[1].Length > 0)
                {
                    updateDeviceAttributeFile(HARDWARE, "prop.dmd.cdr.2.model", readerInfo[1]);
                }


            } // end good data read
        }

    }
}
