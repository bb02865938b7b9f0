namespace ZalbeTia {
    
    
    /// <summary>
    /// GartelioFulfillmentHelpIDs
    /// </summary>
    public enum GartelioFulfillmentHelpIDs {
        /// <summary>
        /// gartelioFulfillmentErrVariantType = 6619137
        /// </summary>
        gartelioFulfillmentErrVariantType = 6619137,
        /// <summary>
        /// gartelioFulfillmentErrInvalidCookie = 6619138
        /// </summary>
        gartelioFulfillmentErrInvalidCookie = 6619138,
        /// <summary>
        /// gartelioFulfillmentErrInvalidPointer = 6619139
        /// </summary>
        gartelioFulfillmentErrInvalidPointer = 6619139,
        /// <summary>
        /// gartelioFulfillmentErrRegistry = 6619140
        /// </summary>
        gartelioFulfillmentErrRegistry = 6619140,
        /// <summary>
        /// gartelioFulfillmentErrComponentCat = 6619141
        /// </summary>
        gartelioFulfillmentErrComponentCat = 6619141,
        /// <summary>
        /// gartelioFulfillmentErrRequest = 6619142
        /// </summary>
        gartelioFulfillmentErrRequest = 6619142,
        /// <summary>
        /// gartelioFulfillmentErrProduct = 6619143
        /// </summary>
        gartelioFulfillmentErrProduct = 6619143,
    }
}
