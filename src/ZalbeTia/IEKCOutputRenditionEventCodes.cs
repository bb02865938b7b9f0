/*
 * Lists event codes as integers in two bands, 0 to 3 and 2000 to 2101.
 */
namespace ZalbeTia {
    
    
    /// <summary>
    /// Values are explicit, so reordering members keeps them; an int cast to this type may hold an
    /// undeclared value, so a switch on it needs a default.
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
}
