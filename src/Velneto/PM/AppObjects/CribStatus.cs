namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Contains values for the possible states of remote crib for an order.
    /// </summary>
    public enum CribStatus : int
    {
        CRIB_ORDER_READY_FOR_CLAIM,      // Order is ready to be claimed.
        CRIB_WARN_ORDER_DONE,            // The specified order is done/claimed.
        CRIB_ERR_ORDER_IN_ERROR,         // The specified order is in error.
        CRIB_ERR_ORDER_NOT_FOUND,        // The order to process does not exist.
        CRIB_WARN_ORDER_PROCESSING,      // In processing now.
        CRIB_ERR_SERVICE_NOT_AVAIL,      // Not logged in or something.
        CRIB_ERR_ORDER_NONE,             // "null" order
        CRIB_WARN_UNVERIFIED,        	 // checksum didn't match, probably due
                                         // to an imcompletely transfered
                                         // buynflow package.  The underlying
                                         // msg still specifies ready for
										 // claim, but given that the
                                         // processing is not certain, we'll
                                         // just show the cautionary yellow
                                         // indicator this time for now and
                                         // hope next time it'll work again...
    }
}
