using System.Xml.XPath;
using System.Xml.Serialization;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    // ResultCode enumeration
    public enum ResultCode
    { 
        SUCCESS,
        INTERNAL_ERROR ,
        MISSING_CONFIGURATION_DATA,
        WEB_COMMUNICATION_FAILURE,
        UNRECOGNIZED_REASON_CODE,
        INVALID_SUBMITTER_ID,
        INVALID_COUNTRY_CODE,
        INVALID_DEVICE_TYPE,
        INVALID_DEVICE_STATUS,
        INVALID_MODULE,
        INVALID_MODULE_CAPABILITIES,
        INVALID_CONFIRMATION_TOKEN,
        INVALID_STATUS_DETAILS,
        INVALID_PRODUCT_DETAILS,
        INVALID_NET_ID,
        INVALID_ORDER_ID,
        INVALID_ASSET_ID,
        INVALID_STATUS,
        INVALID_TYPE,
        INVALID_PRODUCT,
        INVALID_RETAILER_ID,
        ALREADY_REGISTERED,
        NOT_REGISTERED,
        NOT_STARTED,
        BUSY,
        NO_MONITORING_SERVICE,
        MULTIPLE_MONITORING_SERVICES,
        NOT_AVAILABLE,
        ASSET_DOWNLOAD_FAILURE,
        ASSET_WRITE_FAILURE,
        ASSET_CHECKSUM_FAILURE,
        INVALID_STORE_ID,
        WEB_SERVICE_INTERNAL_ERROR,
        UNRECOGNIZED_WEB_SERVICE_ERR,
        DEVICE_DISABLED,
        UNRECOGNIZED_COMMAND,
        STORE_CLOSED,
        INVALID_REDO_COUNT_FAULT,
        INVALID_COMMAND_ID,
        SECURITY_FAILURE
    }//end enum ResultCode...

    // OrderStatusDetail enumeration
    public enum OrderStatusDetail
    { 
        INF_INFORMATION,
        DLF_ASSET_LIST_FAILURE,
        EAL_EMPTY_ASSET_LIST,
        NOM_NO_ORDER_MANIFEST,
        DMF_DOWNLOAD_MANIFEST_FAILURE,
        MCF_MANIFEST_CHECKSUM_FAILURE,
        MVF_MANIFEST_VALIDATION_FAILURE,
        CDF_COMMIT_DOWNLOAD_FAILED,
        CDJ_COMMIT_DOWNLOAD_REJECTED,
        CPF_COMMIT_PRINT_FAILURE,
        CPJ_COMMIT_PRINT_REJECTED,
        DAF_DOWNLOAD_ASSET_FAILURE,
        DAX_ASSET_DOWNLOAD_EXCEPTION,
        ACF_ASSET_CHECKSUM_FAILURE,
        UAT_UNSUPPORTED_ASSET_TYPE,
        DOX_EXCEPTION_DURING_DOWNLOAD,
        DEL_ORDER_DELETED_BY_CRIB,
        FST_FULFILLMENT_START,
        FRS_FULFILLMENT_RESTART,
        EPT_PICKUP_TIME_ESTIMATED,
        AOK_ALL_PRODUCTS_FULFILLED,
        NIL_NO_PRODUCTS_FULFILLED,
        UGH_SOME_PRODUCTS_FAILED,
        HUH_FAILED_TO_GET_FULFILL_QTYS,
        PCK_ORDER_PACKAGED,
        CAN_ORDER_CANCELED_BY_USER,
        DCA_DOWNLOAD_CANCELED_BY_USER,
        PKU_ORDER_PICKED_UP,
        NEP_NO_PICKUP_TIME_ESTIMATE,
        MKO_MAKE_OVER_STARTED,
        OC1_ORDER_CANCELED_BUT_COMPLETED,
        OC2_ORDER_CANCELED_OUT_OF_MEDIA,
        OC3_ORDER_CANCELED_PRINTER_ERROR,
        OC4_ORDER_CANCELED_CUSTOMER_REQUEST,
        OC5_ORDER_CANCELED_REASON_OTHER,
        DEO_ORDER_DELETED_BY_OPERATOR,
        DEA_ORDER_DELETED_BECAUSE_OF_AGE,
        DFR_DOWNLOAD_ASSET_FAILURE_DELAYED_RETRY,
        SHP_ORDER_PICKED_UP_FOR_SHIPMENT
    }; //end enum OrderStatusDetail...

    // OrderStatusSeverity enumeration
    public enum OrderStatusSeverity
    {
        NOTIFY,
        WARNING,
        ERROR,
        FATAL
    }; //end enum OrderStatusSeverity...

    // WebServiceRequestType enumeration
    public enum WebServiceRequestType
    {
        WAITABLE, //long request
        FIRE_AND_FORGET, //don't require a response
        MUST_DELIVER, //schedule items must not be deleted until response received
        UPDATEABLE, // items which are overwritten such as health and status items
        VERIFY_SERVICE // checks that a service answers; tried once
    };

    public enum OrderType
    {
        PRODUCTION, //production orders downloaded from retailer host to CRIB
        TEST, //test orders downloaded from NPH
        STORE_TEST
    };

    // Serves as a delegate function used in Storeserver for Status update
    public delegate void StatusEventHandler();

    public enum UnregisterReasonCode
    { 
        UNKNOWN,
        UNREG_UNK       // the reason DeviceRegistry.Unregister sends when none is known
    }

    // the device's state as IMonitoringService.NotifyDeviceStatus reports it
    public enum DeviceStatus
    {
        UNDEFINED,
        STARTING,
        STARTED,
        SHUTTING_DOWN
    }

    // the Net2Retail modules of a device (fulfillment service, fulfillment location)
    public enum ModuleType
    {
        N2R_FS,
        N2R_FL
    }

    public enum ModuleStatus
    {
        ENABLED,
        DISABLED
    }

    // the result of a command that IRepository.NotifyCommandResult reports
    public enum CommandStatus
    {
        SUCCESS,
        WARNING,
        ERROR
    }

    // what IOrderServiceFS.CommitOrder commits an order to (its name is sent as the commit type)
    public enum CommitType
    {
        DOWNLOAD,
        PRINT,
        SKIP
    }

    public enum ProductStatus
    { 
        ACTIVE,
        DISABLED_AUTOMATICALLY,
        DISABLED_MANUALLY
    }

    public enum ServiceStatus
    {
        NOT_STARTED,
        BUSY,
        ACTIVE
    }
}//end Velneto.RetailPlatform.Net2RetailServices
