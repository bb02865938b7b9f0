/*
 * Holds one automation check result as a plain, mutable record: a name, a reason text, three flags
 * and a state string, each kept in a backing field with no validation. It also publishes two
 * prefixed groups of string constants for use as identifier values.
 */
namespace MhuLib
{
    public class AutomationInfo
    {
        // Method:      AutomationInfo

        // Description: Constructor

        // *****************************************************************
        public AutomationInfo()
        {

        }

        #region Properties
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Reason
        {
            get { return _reason; }
            set { _reason = value; }
        }

        /// <summary>
        /// Starts as true because its backing field is initialized so, while the other two flags
        /// start false and the strings start null; callers must clear it explicitly.
        /// </summary>
        public bool AutoContinue
        {
            get { return _autoContinue; }
            set { _autoContinue = value; }
        }

        public bool RBMStatusUpdate
        {
            get { return _rbmStatusUpdate; }
            set { _rbmStatusUpdate = value; }
        }

        public bool RetryLater
        {
            get { return _retryLater; }
            set { _retryLater = value; }
        }

        public string RbmState
        {
            get { return _rbmState; }
            set { _rbmState = value; }
        }
        #endregion Properties

        #region Members
        /// <summary>
        /// Identifier strings for the CID_ group, each distinct; as constants their text is
        /// compiled into any assembly that uses them, so changing one means rebuilding those
        /// assemblies.
        /// </summary>
        public const string CID_START = "MHU Start";
        public const string CID_DONE = "MHU Done";
        public const string CID_DowngradePrevention = "DowngradePrevention";
        public const string CID_OnHostWithApex = "OnHostWithApex";
        public const string CID_OnSatellite = "OnSatellite";
        public const string CID_PingFailure = "PingFailure";
        public const string CID_FoundWin7 = "FoundWin7";
        public const string CID_FoundOldHW = "FoundOldHW";
        public const string CID_FoundOldOS = "FoundOldOS";
        public const string CID_FoundOldSW = "FoundOldSW";
        public const string CID_CantGetSWVersion = "CantGetSWVersion";
        public const string CID_FoundActiveOrders = "FoundActiveOrders";
        public const string CID_ServiceModeFailure = "ServiceModeFailure";
        public const string CID_FileFixupFailure = "FileFixupFailure";
        public const string CID_FileNetCopyFailure = "FileNetCopyFailure";
        public const string CID_RunOnceSetupFailure = "RunOnceSetupFailure";
        public const string CID_UpgradeLocallyFailure = "UpgradeLocallyFailure";

        /// <summary>
        /// Second identifier group under the CIS_ prefix; none of its values repeats a CID_ value.
        /// </summary>
        public const string CIS_CantAccessRemoteShares = "CantAccessRemoteShares";
        public const string CIS_NotEnoughFreeDiskSpace = "NotEnoughFreeDiskSpace";
        public const string CIS_StopDMDFailure = "StopDMDFailure";

        private string _name;
        private bool _rbmStatusUpdate;
        private string _rbmState;
        private bool _retryLater;
        private string _reason;
        private bool _autoContinue = true;
        #endregion Members
    }
}
