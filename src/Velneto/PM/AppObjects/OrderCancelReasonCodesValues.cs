namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// values for the possible reason for an order get canceled                
    /// </summary>
    public enum ORDER_CANCEL_REASON_CODES : int
    {
        /// <summary>
        /// Order was completed but customer/etc. asked for cancel anyway
        /// </summary>
        OC1_ORDER_CANCELED_BUT_COMPLETED	= 1,
        /// <summary>
        /// Order failed due to bad media                             
        /// </summary>
        OC2_ORDER_CANCELED_OUT_OF_MEDIA		= 2,
        /// <summary>
        /// Order failed due to bad printer                           
        /// </summary>
        OC3_ORDER_CANCELED_PRINTER_ERROR	= 3,
        /// <summary>
        /// Order failed at customer's request                        
        /// </summary>
        OC4_ORDER_CANCELED_CUSTOMER_REQUEST = 4,
        /// <summary>
        /// Order failed for some unknown reason                              
        /// </summary>
        OC5_ORDER_CANCELED_REASON_OTHER		= 5
    }
}
