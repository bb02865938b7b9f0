namespace CISAccess_com {
    using System.Runtime.InteropServices;
    
    [ComImport()]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [GuidAttribute("60825EC9-88BB-40DE-9F23-E9608B1B930B")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
    public interface ICISConfig {
        
        /// <summary>
        /// Generate International Kiosk ID Password
        /// </summary>
        [DispId(10)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CreateKioskIDPassword([In, MarshalAs(UnmanagedType.BStr)] string kioskId);
        
        /// <summary>
        /// Compares Kiosk Uniqueid/International Kiosk ID with International Kiosk ID Password and returns result - TRUE or FALSE.
        /// </summary>
        [DispId(11)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool ValidateKioskID([In, MarshalAs(UnmanagedType.BStr)] string kioskId, [In, MarshalAs(UnmanagedType.BStr)] string kioskIdPassword);
        
        /// <summary>
        /// Ge list of Server credentials from CIS and save it to temporary XML file
        /// </summary>
        [DispId(12)]
        void GetServerList([In, MarshalAs(UnmanagedType.BStr)] string kioskId);
        
        /// <summary>
        /// Gets Server Information from the XML file created by CIS_GetServerList.
        /// If there are more than one entry in the file, TOP 1 entry is returned.
        /// </summary>
        [DispId(13)]
        void GetServerInfo([In] CISServerType serverType, [Out, MarshalAs(UnmanagedType.BStr)] out string server, out int port, [Out, MarshalAs(UnmanagedType.BStr)] out string accountName, [Out, MarshalAs(UnmanagedType.BStr)] out string accountPassword, [Out, MarshalAs(UnmanagedType.BStr)] out string proxyServer, out int proxyPort, [Out, MarshalAs(UnmanagedType.BStr)] out string dir);
        
        /// <summary>
        /// This test function tests Server connection and account information.
        /// Before setting configuration variables TestConnection should be called for the Server type to protect from breaking of the connection.
        /// </summary>
        /// <param name="server">Specifies Server name</param>
        /// <param name="port">Specifies Port for Server</param>
        /// <param name="accountName">Specifies Login name for Server</param>
        /// <param name="accountPassword">Specifies Password for Server</param>
        /// <param name="proxyServer">Specifies Proxy Server name</param>
        /// <param name="proxyPort">Specifies Proxy Server port</param>
        /// <param name="dir">Specifies Directory name for uploading files</param>
        [DispId(14)]
        void TestConnection([In, MarshalAs(UnmanagedType.BStr)] string server, [In] int port, [In, MarshalAs(UnmanagedType.BStr)] string accountName, [In, MarshalAs(UnmanagedType.BStr)] string accountPassword, [In, MarshalAs(UnmanagedType.BStr)] string proxyServer, [In] int proxyPort, [In, MarshalAs(UnmanagedType.BStr)] string dir);
        
        /// <summary>
        /// Downloads and installs all files received from data server.
        /// </summary>
        [DispId(15)]
        void GetFirstData([In, MarshalAs(UnmanagedType.BStr)] string kioskId);
        
        /// <summary>
        /// Get Retailer info
        /// </summary>
        [DispId(16)]
        void GetRetailerInfo([Out, MarshalAs(UnmanagedType.BStr)] out string Retailer01, [Out, MarshalAs(UnmanagedType.BStr)] out string Retailer02, [Out, MarshalAs(UnmanagedType.BStr)] out string Retailer03, [Out, MarshalAs(UnmanagedType.BStr)] out string Retailer04, [Out, MarshalAs(UnmanagedType.BStr)] out string Retailer05, [Out, MarshalAs(UnmanagedType.BStr)] out string Retailer06, [Out, MarshalAs(UnmanagedType.BStr)] out string RetailerID, [Out, MarshalAs(UnmanagedType.BStr)] out string VendorID, [Out, MarshalAs(UnmanagedType.BStr)] out string FulfillmentServiceProvider);
        
        /// <summary>
        /// Get Terminal Info
        /// </summary>
        [DispId(17)]
        void GetTerminalInfo([MarshalAs(UnmanagedType.BStr)] out string kioskId, [MarshalAs(UnmanagedType.BStr)] out string countryCode);
        
        /// <summary>
        /// Get ISP Info
        /// </summary>
        [DispId(18)]
        void GetISPInfo([MarshalAs(UnmanagedType.BStr)] out string ispPhoneBookName, [MarshalAs(UnmanagedType.BStr)] out string ispPhone, [MarshalAs(UnmanagedType.BStr)] out string ispAccount, [MarshalAs(UnmanagedType.BStr)] out string ispPassword, [MarshalAs(UnmanagedType.VariantBool)] out bool useRAS);
        
        /// <summary>
        /// Get CIS Application Error Message
        /// </summary>
        [DispId(3)]
        void GetErrorMsg([MarshalAs(UnmanagedType.BStr)] out string Error);
        
        /// <summary>
        /// This function sets Server configuration properties.
        /// If the data is wrong Kiosk will not be able to proceed any functionality where communication with Server is required.
        /// </summary>
        /// <param name="server">Specifies Server name</param>
        /// <param name="port">Specifies Port for Server</param>
        /// <param name="accountName">Specifies Login name for Server</param>
        /// <param name="accountPassword">Specifies Password for Server</param>
        /// <param name="proxyServer">Specifies Proxy Server name</param>
        /// <param name="proxyPort">Specifies Proxy Server port</param>
        /// <param name="dir">Specifies Directory name for uploading files</param>
        [DispId(19)]
        void SetServerInfo([In] CISServerType serverType, [In, MarshalAs(UnmanagedType.BStr)] string server, [In] int port, [In, MarshalAs(UnmanagedType.BStr)] string accountName, [In, MarshalAs(UnmanagedType.BStr)] string accountPassword, [In, MarshalAs(UnmanagedType.BStr)] string proxyServer, [In] int proxyPort, [In, MarshalAs(UnmanagedType.BStr)] string dir);
        
        /// <summary>
        /// Downloads and installs all files received from data server. Exports to retailers files during this operation if needed.
        /// </summary>
        [DispId(20)]
        void GetUpdateData([In, MarshalAs(UnmanagedType.BStr)] string kioskId);
        
        /// <summary>
        /// This function sets custom Application configuration properties.
        /// </summary>
        /// <param name="ApplicationID">Specifies Application ID</param>
        /// <param name="ApplicationVersion">Specifies Retail Application version</param>
        /// <param name="VendorID">Specifies Vendor ID</param>
        /// <param name="PartnerID">Specifies Fulfillment Service</param>
        /// <param name="Country">Specifies Terminal Country Code</param>
        /// <param name="Language">Specifies Language Code</param>
        [DispId(21)]
        void SetApplicationData([In, MarshalAs(UnmanagedType.BStr)] string ApplicationID, [In, MarshalAs(UnmanagedType.BStr)] string ApplicationVersion, [In, MarshalAs(UnmanagedType.BStr)] string VendorID, [In, MarshalAs(UnmanagedType.BStr)] string PartnerID, [In, MarshalAs(UnmanagedType.BStr)] string Country, [In, MarshalAs(UnmanagedType.BStr)] string Language);
        
        /// <summary>
        /// This function sets communication type.
        /// </summary>
        /// <param name="ComType">Specifies communication type 1-TCP/IP, 2-ISDN, 4-RAS</param>
        [DispId(22)]
        void SetCommunicationType([In] sbyte ComType);
        
        /// <summary>
        /// This function returns communication type.
        /// </summary>
        /// <param name="ComType">Specifies communication type 1-TCP/IP, 2-ISDN, 4-RAS</param>
        [DispId(23)]
        void GetCommunicationType([Out] out sbyte ComType);
        
        /// <summary>
        /// Sends test request to CIS Server configured with SetServerInfo() function.
        /// </summary>
        [DispId(25)]
        void TestServerConnection([In] CISServerType serverType);
        
        /// <summary>
        /// Sends test requests to CIS Servers configured with SetServerInfo() function.
        /// </summary>
        [DispId(27)]
        void TestAllServerConnections();
        
        /// <summary>
        /// Get current server time
        /// </summary>
        /// <param name="Res">Result - server time in YYMMDD HH:mm:ss format</param>
        [DispId(24)]
        void GetCurrentServerTime([Out, MarshalAs(UnmanagedType.BStr)] out string Res);
        
        /// <summary>
        /// This function initializes CISAccess_Cloud.InitCISApplication object.
        /// It must be called each time right after creating an instance of the object.
        /// This function sets Log Mode and sets environment variables for CISAccess_Cloud.InitCISApplication object.
        /// </summary>
        [DispId(26)]
        void InitCISApplication();
        
        /// <summary>
        /// This function retrieves current log mode.
        /// </summary>
        /// <param name="LogMode">
        /// Set this value to one of the following CISLogMode values to specify the type of files created
        /// <list type="bullet">
        /// <listing>LoggingOn 1 - creates all files.</listing>
        /// <listing>LoggingOff 0 - do not create files.</listing>
        /// </list>
        /// </param>
        [DispId(28)]
        void GetLogMode([Out] out TCISLogMode LogMode);
        
        /// <summary>
        /// This function specifies the type of files to be created.
        /// </summary>
        /// <param name="LogMode">
        /// Set this value to one of the following CISLogMode values to specify the type of files created
        /// <list type="bullet">
        /// <listing>LoggingOn 1 - creates all files.</listing>
        /// <listing>LoggingOff 0 - do not create files.</listing>
        /// </list>
        /// </param>
        [DispId(29)]
        void SetLogMode([In] CISAccess_com.TCISLogMode LogMode);
        
        /// <summary>
        /// This function returns current Custom Application configuration properties.
        /// </summary>
        /// <param name="ApplicationID">Specifies Application ID</param>
        /// <param name="ApplicationVersion">Specifies Retail Application version</param>
        /// <param name="VendorID">Specifies Vendor ID</param>
        /// <param name="PartnerID">Specifies Fulfillment Service</param>
        /// <param name="Country">Specifies Terminal Country Code</param>
        /// <param name="Language">Specifies Language Code</param>
        [DispId(30)]
        void GetApplicationData([Out, MarshalAs(UnmanagedType.BStr)] out string ApplicationID, [Out, MarshalAs(UnmanagedType.BStr)] out string ApplicationVersion, [Out, MarshalAs(UnmanagedType.BStr)] out string VendorID, [Out, MarshalAs(UnmanagedType.BStr)] out string PartnerID, [Out, MarshalAs(UnmanagedType.BStr)] out string Country, [Out, MarshalAs(UnmanagedType.BStr)] out string Language);
    }
    
    /// <summary>
    /// Specifies CISAccess server. ST or DC
    /// </summary>
    [GuidAttribute("676A1A2D-4D1E-4BE7-8C56-A05BE2E6DB3A")]
    public enum CISServerType {
        
        [ComAliasName("CISAccess_Cloud.CISServerType.svST")]
        svST = 0,
        
        [ComAliasName("CISAccess_Cloud.CISServerType.svDC")]
        svDC = 1,
    }

    /// <summary>
    /// Set value to this property to create or not to create the files.
    /// </summary>
    [GuidAttribute("F186F3E7-5D6B-4435-A00E-3EB1BE8FAD59")]
    public enum TCISLogMode {
        
        lmLOGGING_OFF = 0,
        
        lmLOGGING_ON = 1,
    }
    
    [ComImport()]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [GuidAttribute("8CAAB3F2-B0E9-438F-B824-7D58FCE62973")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
    public interface ICISFulfillment {
        
        [DispId(1)]
        void GetOrderStatusData([In, MarshalAs(UnmanagedType.BStr)] string kioskId);
        
        /// <summary>
        /// Sends an order to CIS server.
        /// </summary>
        /// <param name="orderFile">Path to Order file (xml)</param>
        [DispId(2)]
        void SendOrder([In, MarshalAs(UnmanagedType.BStr)] string orderFile);
        
        /// <summary>
        /// Gets an order status.
        /// </summary>
        /// <param name="VendorOrderId">Order ID</param>
        /// <param name="status">Order Status. Possible values<para/><list type="bullet"><listing>SENDING_ORDER</listing><listing>RECEIVED</listing><listing>SENT_TO_FULFILLER</listing><listing>READY_TO_SHIP</listing><listing>INVALID_ADDRESS</listing><listing>ERROR_IN_ADDRESS</listing><listing>FULFILLER_MESSAGE</listing><listing>NO_MESSAGE</listing><listing>SHIPPED</listing></list><para/></param>
        /// <param name="date">Tracking Date</param>
        /// <param name="time">Tracking Time</param>
        /// <param name="checkinDate">Check-In status date</param>
        /// <param name="checkinTime">Check-In status time</param>
        [DispId(3)]
        void GetOrderStatus([In, MarshalAs(UnmanagedType.BStr)] string VendorOrderId, [Out, MarshalAs(UnmanagedType.BStr)] out string status, [Out, MarshalAs(UnmanagedType.BStr)] out string date, [Out, MarshalAs(UnmanagedType.BStr)] out string time, [Out, MarshalAs(UnmanagedType.BStr)] out string checkinDate, [Out, MarshalAs(UnmanagedType.BStr)] out string checkinTime);
        
        /// <summary>
        /// Deletes an order status.
        /// </summary>
        /// <param name="VendorOrderId">Order ID</param>
        [DispId(4)]
        void DeleteOrderStatus([In, MarshalAs(UnmanagedType.BStr)] string VendorOrderId);
        
        /// <summary>
        /// Get CIS Fulfillment Application Error Message
        /// </summary>
        [DispId(5)]
        void GetErrorMsg([MarshalAs(UnmanagedType.BStr)] out string Error);
    }
    
    /// <summary>
    /// Progress bar/indicator event
    /// </summary>
    [ComImport()]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDispatchable)]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [GuidAttribute("814360C4-E780-44B7-8742-0037E90250AA")]
    public interface ICISProgressEvent {
        
        /// <summary>
        /// Progress of the current communication with CIS Server in percent (0-100%)
        /// </summary>
        /// <param name="progress">Current progress in percent</param>
        [DispId(1)]
        void ProgressEvent([In] int progress);
    }
    
    /// <summary>
    /// Progress bar/indicator event
    /// </summary>
    [ComVisible(false)]
    public delegate void ICISProgressEvent_ProgressEventEventHandler([In] int progress);
    
    [ComImport()]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [GuidAttribute("BE471E6A-64FA-4B3E-952A-BFA15D6DE829")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
    public interface ICISStatistics {
        
        [DispId(1)]
        void SendStats([In, MarshalAs(UnmanagedType.BStr)] string statFile);
        
        /// <summary>
        /// Get CIS Statistics Application Error Message
        /// </summary>
        [DispId(2)]
        void GetErrorMsg([MarshalAs(UnmanagedType.BStr)] out string Error);
    }
}
