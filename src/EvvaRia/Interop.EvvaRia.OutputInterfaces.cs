namespace EvvaRia {
    
    
    /// <summary>
    /// Dispatch interface for GARTELIOOutputDeviceMgr Class
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("16E16DD0-C59F-11D1-801E-006008AEC83C")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    public interface IEKCOutputDeviceMgr {
        
        /// <summary>
        /// Instance based initialization
        /// </summary>
        void InitObject();
        
        /// <summary>
        /// Returns a list of the child devicesthat the broker given manages.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object GetAllBrokeredDevices([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pBrokerUnk);
        
        /// <summary>
        /// This call returns a comma separated list of COM^ids that represent objects identified as suitable as the specified device class.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object GetDevices([System.Runtime.InteropServices.InAttribute()] int flags);
        
        /// <summary>
        /// This call returns a broker class instance by identifying it with a broker ID.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        object GetASpecifiedDevice([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string classID);
        
        /// <summary>
        /// Automatically selects an IOD from the many that are registered under the com^id given.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        object GetAnyDevice([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pBrokerUnk);
        
        /// <summary>
        /// A snap call to determine if the device IOD class is of the broker type. A value of -1 indicates this IOD is a broker.
        /// </summary>
        int IsBroker([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkBroker);
        
        /// <summary>
        /// This call returns a information about the broker in a formatted string.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDeviceDescString([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pBrokerUnk);
    }
    
    /// <summary>
    /// Dispatch interface for GARTELIOOutputDeviceMgr Class
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("D337F11C-887B-4306-A9F3-4726D36B1B32")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    public interface IEKCOutputDeviceMgr2 : IEKCOutputDeviceMgr {
        
        /// <summary>
        /// Instance based initialization
        /// </summary>
        new void InitObject();
        
        /// <summary>
        /// Returns a list of the child devicesthat the broker given manages.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        new object GetAllBrokeredDevices([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pBrokerUnk);
        
        /// <summary>
        /// This call returns a comma separated list of COM^ids that represent objects identified as suitable as the specified device class.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        new object GetDevices([System.Runtime.InteropServices.InAttribute()] int flags);
        
        /// <summary>
        /// This call returns a broker class instance by identifying it with a broker ID.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        new object GetASpecifiedDevice([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string classID);
        
        /// <summary>
        /// Automatically selects an IOD from the many that are registered under the com^id given.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        new object GetAnyDevice([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pBrokerUnk);
        
        /// <summary>
        /// A snap call to determine if the device IOD class is of the broker type. A value of -1 indicates this IOD is a broker.
        /// </summary>
        new int IsBroker([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkBroker);
        
        /// <summary>
        /// This call returns a information about the broker in a formatted string.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        new string GetDeviceDescString([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pBrokerUnk);
        
        /// <summary>
        /// Remove all brokered devices, reset to default.
        /// </summary>
        void ResetObject();
    }
    
    /// <summary>
    /// Dispatch interface for GARTELIOOutputDeviceMgr Class
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("36DF5F16-C9FD-11D3-BF90-0004AC962330")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Runtime.InteropServices.TypeLibTypeFlags)(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)))]
    public interface IEKCOutputDeviceMgrDisp {
        
        /// <summary>
        /// Instance based initialization
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void InitObject();
        
        /// <summary>
        /// Returns a list of the child devicesthat the broker given manages.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object GetAllBrokeredDevices([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pBrokerUnk);
        
        /// <summary>
        /// This call returns a comma separated list of COM^ids that represent objects identified as suitable as the specified device class.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object GetDevices([System.Runtime.InteropServices.InAttribute()] int flags);
        
        /// <summary>
        /// This call returns a broker class instance by identifying it with a broker ID.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        object GetASpecifiedDevice([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string classID);
        
        /// <summary>
        /// Automatically selects an IOD from the many that are registered under the com^id given.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        object GetAnyDevice([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pBrokerUnk);
        
        /// <summary>
        /// A snap call to determine if the device IOD class is of the broker type. A value of -1 indicates this IOD is a broker.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        int IsBroker([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkBroker);
        
        /// <summary>
        /// This call returns a information about the broker in a formatted string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDeviceDescString([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pBrokerUnk);
    }
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("38177602-AE57-11CF-AFF9-00A0240D2824")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCOutputEventSink {
        
        void OutputStart([System.Runtime.InteropServices.InAttribute()] uint dwCookie);
        
        void OutputProgress([System.Runtime.InteropServices.InAttribute()] uint dwCookie, [System.Runtime.InteropServices.InAttribute()] uint dwPercent);
        
        void OutputEnd([System.Runtime.InteropServices.InAttribute()] uint dwCookie);
    }
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IEKCOutputEventSink_OutputEndEventHandler([System.Runtime.InteropServices.InAttribute()] uint dwCookie);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IEKCOutputEventSink_OutputProgressEventHandler([System.Runtime.InteropServices.InAttribute()] uint dwCookie, [System.Runtime.InteropServices.InAttribute()] uint dwPercent);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IEKCOutputEventSink_OutputStartEventHandler([System.Runtime.InteropServices.InAttribute()] uint dwCookie);
    
    /// <summary>
    /// Dispatch interface for GARTELIOOutputRendition Class
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("0EA5E948-93B1-11D3-BF8A-0004AC962330")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    public interface IEKCOutputRendition {
        
        /// <summary>
        /// Tell the object to `go and do it now'
        /// </summary>
        void Fulfill([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnk, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string refiid, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string OrderId);
        
        /// <summary>
        /// Tell the object to forget it
        /// </summary>
        void Cancel();
        
        /// <summary>
        /// The client assigned id of the order that's to be fulfilled
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610678274)]
        string OrderId {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
    }
    
    /// <summary>
    /// COutputunit specific event codes we can pass in hr
    /// </summary>
    public enum IEKCOutputRenditionEventCodes {
        
        IEKCOutputRenditionEventCodes_UNKNOWN = 0,
        
        IEKCOutputRenditionEventCodes_NEEDFLOPPY = 1,
        
        IEKCOutputRenditionEventCodes_DONEWITHFLOPPY = 2,
        
        IEKCOutputRenditionEventCodes_PRINTJOB_EXPOSED = 3,
        
        IEKCOutputRenditionEventCodes_PN_CONNECT = 2000,
        
        IEKCOutputRenditionEventCodes_PN_UPLOAD_PROGRESS_XY = 2050,
        
        IEKCOutputRenditionEventCodes_PN_UPLOAD_PROGRESS_X = 2051,
        
        IEKCOutputRenditionEventCodes_PN_ORDER_SEND = 2100,
        
        IEKCOutputRenditionEventCodes_PN_ORDER_RECEIVE = 2101,
    }
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IEKCOutputRenditionEvents_OperationOutputStartEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string OrderId);

    /// <summary>
    /// Dispatch interface for GARTELIOOutputRenditionInformation Class
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    [System.Runtime.InteropServices.GuidAttribute("24EF50F1-6191-11D4-901D-000629453D16")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCOutputRenditionInformation {

        /// <summary>
        /// The value which indicates how many output units will be produced.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610678272)]
        int NumberOfOutputUnits {
            get;
        }
        
        /// <summary>
        /// The value which indicates to which destination output unit group belong generated pages. ALSO: gets a file path of the output that the device was to produce, if that's appropriate for there output.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610678273)]
        string Destination {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// The value which indicates what layout was used. ie, what was printed.  /// This is one more step towards making it possible to query a renditions output information /// to ensure it was what the caller desired.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610678274)]
        string Layout {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Obsolete, do not use.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerNameAttribute("Thumbnail")]
        [System.Runtime.InteropServices.DispIdAttribute(1610678275)]
        object this[[System.Runtime.InteropServices.InAttribute()] int NumOfPixelsMaxInLargerDimension] {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// Value which indicates output unit category
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610678276)]
        string Type {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
     }
    
    /// <summary>
    /// Output Device rendering interface.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("8D865020-6152-11D5-A00A-E00350C10000")]
    public interface IEKCOutputRenditionRender {
       
        /// <summary>
        /// Render a document now. This is synchronous, the function call will not return till the job has been rendered or received by the collator.
        /// </summary>
        void PleaseRenderNow([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.ComAliasName("EvvaRia.OUTPUT_RENDER_JOB_INFO")] OUTPUT_RENDER_JOB_INFO jobInfo, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkEvent, [System.Runtime.InteropServices.In] System.Guid iidEvent, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkError, [System.Runtime.InteropServices.In] System.Guid iidError);
    }
    
    /// <summary>
    /// Dispatch interface for GARTELIOOutputRenditionService Class
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("78CD5C24-93B2-11D3-BF8A-0004AC962330")]
    public interface IEKCOutputRenditionServiceInit {
        /// <summary>
        /// Used to initialize the output rendition manager
        /// </summary>
        void Startup();
    }
}
