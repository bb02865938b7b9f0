namespace ZalbeTia {
    
    
    /// <summary>
    /// GartelioFulfillmentRequestStates
    /// </summary>
    public enum GartelioFulfillmentRequestStates {
        /// <summary>
        /// gartelioFulfillmentRequestBegun = 1
        /// </summary>
        gartelioFulfillmentRequestBegun = 1,
        /// <summary>
        /// gartelioFulfillmentRequestEnded = 2
        /// </summary>
        gartelioFulfillmentRequestEnded = 2,
        /// <summary>
        /// gartelioFulfillmentRequestInProgress = 4
        /// </summary>
        gartelioFulfillmentRequestInProgress = 4,
        /// <summary>
        /// gartelioFulfillmentRequestCancelled = 8
        /// </summary>
        gartelioFulfillmentRequestCancelled = 8,
        /// <summary>
        /// gartelioFulfillmentRequestCompleted = 16
        /// </summary>
        gartelioFulfillmentRequestCompleted = 16,
        /// <summary>
        /// gartelioFulfillmentRequestError = 32
        /// </summary>
        gartelioFulfillmentRequestError = 32,
        /// <summary>
        /// gartelioFulfillmentRequestUnknown = 64
        /// </summary>
        gartelioFulfillmentRequestUnknown = 64,
        /// <summary>
        /// gartelioFulfillmentRequestAll = 127
        /// </summary>
        gartelioFulfillmentRequestAll = 127,
        /// <summary>
        /// gartelioFulfillmentRequestCanceling = 256
        /// </summary>
        gartelioFulfillmentRequestCanceling = 256,
    }
    
    /// <summary>
    /// GartelioFulfillmentProductStates
    /// </summary>
    public enum GartelioFulfillmentProductStates {
        /// <summary>
        /// gartelioFulfillmentProductReady = 1
        /// </summary>
        gartelioFulfillmentProductReady = 1,
        /// <summary>
        /// gartelioFulfillmentProductPrepQueued = 2
        /// </summary>
        gartelioFulfillmentProductPrepQueued = 2,
        /// <summary>
        /// gartelioFulfillmentProductPrepQueuedReady = 4
        /// </summary>
        gartelioFulfillmentProductPrepQueuedReady = 4,
        /// <summary>
        /// gartelioFulfillmentProductPrepInProgress = 8
        /// </summary>
        gartelioFulfillmentProductPrepInProgress = 8,
        /// <summary>
        /// gartelioFulfillmentProductPrepCompleted = 16
        /// </summary>
        gartelioFulfillmentProductPrepCompleted = 16,
        /// <summary>
        /// gartelioFulfillmentProductPrepError = 32
        /// </summary>
        gartelioFulfillmentProductPrepError = 32,
        /// <summary>
        /// gartelioFulfillmentProductOutputInProgress = 64
        /// </summary>
        gartelioFulfillmentProductOutputInProgress = 64,
        /// <summary>
        /// gartelioFulfillmentProductOutputCompleted = 128
        /// </summary>
        gartelioFulfillmentProductOutputCompleted = 128,
        /// <summary>
        /// gartelioFulfillmentProductOutputUnrecoverError = 256
        /// </summary>
        gartelioFulfillmentProductOutputUnrecoverError = 256,
        /// <summary>
        /// gartelioFulfillmentProductOutputRecoverError = 512
        /// </summary>
        gartelioFulfillmentProductOutputRecoverError = 512,
        /// <summary>
        /// gartelioFulfillmentProductCancelled = 1024
        /// </summary>
        gartelioFulfillmentProductCancelled = 1024,
        /// <summary>
        /// gartelioFulfillmentProductUnknown = 2048
        /// </summary>
        gartelioFulfillmentProductUnknown = 2048,
        /// <summary>
        /// gartelioFulfillmentProductAll = 4095
        /// </summary>
        gartelioFulfillmentProductAll = 4095,
    }
}
