/*
 * Names the crib service's configuration keys, default values, request strings and one-letter
 * state prefixes as constants, and numbers its flow, media, preference and request-filter choices
 * as enums. The enums carry alias members that share the value of an ECF_, ECM_ or ERF_ member, so
 * code written against either set of names gets the same numbers. The STRING_ constants spell
 * flow, media and state names as text.
 */
namespace BravoNex
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Abstract and holding only constants, so members are used through the type name; setting keys
    /// are grouped by the prefix of the type their value holds (DWORD, BOOL or SZ string), and the
    /// CRIB_CONFIGURATION members give section names.
    /// </summary>
    public abstract class CRIBConstants
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_CONFIGURATION = "CribService";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_CONFIGURATION_PRIVATE = @"CribService\\Private";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_CONFIGURATION_SETTINGS = @"CribService\\Settings";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_CONFIGURATION_SHOPPING_CART_ATTRIBUTES = @"CribService\\ShoppingCartAttributes";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_DWORD_AutoholdThreshold = "AutoholdThreshold";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_DWORD_JobTicketRetentionDays = "JobTicketRetentionDays";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_DWORD_MaxOrdersPerSweep = "MaxOrdersPerSweep";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_DWORD_MaxQueuedOrders = "MaxQueuedOrders";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_DWORD_MaxSecondsToWaitForHealthChecksToComplete = "MaxSecondsToWaitForHealthChecksToComplete";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_DWORD_PollingRateSeconds = "PollingRateSeconds";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_DWORD_RetentionCompletedOrders = "RetentionCompletedOrders";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_DWORD_RetentionUnclaimedOrders = "RetentionUnclaimedOrders";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_DWORD_RetrysOnFailedOrders = "RetrysOnFailedOrders";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_DWORD_StartupDelaySeconds = "StartupDelaySeconds";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_BOOL_EnableNewOrders = "EnableNewOrders";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_BOOL_ProductMustBeFoundInMap = "ProductMustBeFoundInMap";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_BOOL_SystemIsPCMEnabled = "SystemIsPCMEnabled";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_BOOL_WaitForHealthChecksToCompleteOnStartup = "WaitForHealthChecksToCompleteOnStartup";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_BOOL_UseVenderOrderId = "UseVenderOrderIdAsBoOrderNumber";
        /// <summary>
        /// ApplicationOverride is a key name and CRIB_SZ_CRIB_APP_OVERRIDE_DEFAULT its paired
        /// default; the same key-then-default pairing follows for the hotfolder path and the
        /// enhance mode.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_SZ_ApplicationOverride = "ApplicationOverride";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_SZ_CRIB_APP_OVERRIDE_DEFAULT = "CRIB";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_SZ_CribHotfolderPath = "CribHotfolderPath";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_SZ_CRIB_HOTFOLDER_DEFAULT = @"E:\\Inbox";
        /// <summary>
        /// The default priority and the below-normal thread priority are both "LOW", so comparing a
        /// priority string against either constant gives the same result.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_SZ_DEFAULT_PRIORITY = "LOW";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_SZ_DEFAULT_THERMALDESTMGRMEDIA = "inkjet,laser,CD,DVD";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_SZ_OnRampEnhanceMode = "OnRampEnhanceMode";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_SZ_ON_RAMP_ENHANCE_MODE_DEFAULT = "KPT";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_SZ_PRIORITY = "Priority";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_SZ_PrinterDestination = "PrinterDestination";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_SZ_ReleaseStatus = "ReleaseStatus";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_SZ_THREAD_PRIORITY_BELOW_NORMAL = "LOW";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_SZ_THREAD_PRIORITY_LOWEST = "LOWEST";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_SZ_THREAD_PRIORITY_NORMAL = "NORMAL";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string CRIB_SZ_ThermalDestMgrMediaTypeMap = "ThermalMediaTypeAdditions";
        /// <summary>
        /// These spell the CribFlow and CribMedia member names without their ECF_ or ECM_ prefix;
        /// STRING_ECF_ORDER and STRING_ECM_ORDER are both "ORDER", so the text alone does not tell
        /// a flow from a medium.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string STRING_ECF_HOLD = "HOLD";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string STRING_ECF_ORDER = "ORDER";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string STRING_ECF_RELEASE = "RELEASE";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string STRING_ECM_LAB = "LAB";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string STRING_ECM_ORDER = "ORDER";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string STRING_ECM_THERMAL = "THERMAL";
        /// <summary>
        /// One distinct letter for each of CribState's twelve ECS_ values, e.g. ECS_HELD (2) pairs
        /// with "H"; two states sharing a letter could not be told apart by it.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string STRING_ECS_CLAIMED_PREFIX = "C";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string STRING_ECS_DONE_PREFIX = "D";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string STRING_ECS_ERROR_PREFIX = "E";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string STRING_ECS_HELD_PREFIX = "H";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string STRING_ECS_LABHOLD_PREFIX = "L";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string STRING_ECS_OUTPUTTING_PREFIX = "O";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string STRING_ECS_PURGED_PREFIX = "P";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string STRING_ECS_QUEUED_PREFIX = "Q";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string STRING_ECS_RELEASING_PREFIX = "R";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string STRING_ECS_TRYAGAIN_PREFIX = "T";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string STRING_ECS_UNVERIFIED_PREFIX = "U";
        [MarshalAs(UnmanagedType.LPWStr)]
        public const string STRING_ECS_VALIDATING_PREFIX = "V";
    }

    /// <summary>
    /// Members take 0, 1 and 2 in order; each DPS_ alias equals an ECF_ member, e.g.
    /// DPS_CRIBFLOW_DELAYED is 1 like ECF_HOLD, so a switch can name only one of them per value and
    /// ToString on a shared value may return either name.
    /// </summary>
    public enum CribFlow
    {
        ECF_RELEASE,
        ECF_HOLD,
        ECF_ORDER,
        DPS_CRIBFLOW_AUTORELEASE = ECF_RELEASE, // the DPS enter order's names (158 EnterOrderConfigHelper)
        DPS_CRIBFLOW_DELAYED = ECF_HOLD
    }

    /// <summary>
    /// Only release and hold, numbered 0 and 1 like ECF_RELEASE and ECF_HOLD, with no order member.
    /// </summary>
    public enum CribFlowPreference
    {
        ECFP_RELEASE,
        ECFP_HOLD
    }

    /// <summary>
    /// ECM_LAB is 0 and carries two aliases, Paper and DPS_CRIBMEDIA_LAB; DPS_CRIBMEDIA_PIXEL is
    /// ECM_THERMAL (1), and since aliases refer to the ECM_ members, renumbering one moves its
    /// aliases with it.
    /// </summary>
    public enum CribMedia
    {
        ECM_LAB,
        ECM_THERMAL,
        ECM_ORDER,
        Paper = ECM_LAB, // the earlier type library's name (OmCribCollection)
        DPS_CRIBMEDIA_LAB = ECM_LAB, // the DPS enter order's names (158 EnterOrderConfigHelper)
        DPS_CRIBMEDIA_PIXEL = ECM_THERMAL,
        DPS_CRIBMEDIA_ORDER = ECM_ORDER
    }

    public enum CribMediaPreference
    {
        ECMP_LAB,
        ECMP_THERMAL
    }

    /// <summary>
    /// ERF_ALL is 5, after the five specific filters numbered 0 to 4; cribFilterActiveAndPending is
    /// the same 0 as ERF_BY_STATE, so the two cannot be told apart once held as a number.
    /// </summary>
    public enum CribRequestFilter
    {
        ERF_BY_STATE,
        ERF_BY_VENDOR_ORDERID,
        ERF_BY_CUSTOMER_ID,
        ERF_BY_CUSTOMER_NAME,
        ERF_BY_CUSTOMER_PHONE,
        ERF_ALL,
        cribFilterActiveAndPending = ERF_BY_STATE // the earlier type library's name (OmCribCollection)
    }
}
