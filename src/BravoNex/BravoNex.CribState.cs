namespace BravoNex {
    using System.Security;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// The enum "CribState".
    /// 
    /// </summary>
    [TypeIdentifierAttribute("c0fa84d2-cdd8-4351-84d4-163861b06089", "BravoNex.CribState")]
    public enum CribState {
        
        /// <summary>
        /// The enum value "ECS_UNVERIFIED".
        /// 
        /// </summary>
        ECS_UNVERIFIED = 0,
        
        /// <summary>
        /// The enum value "ECS_VALIDATING".
        /// 
        /// </summary>
        ECS_VALIDATING = 1,
        
        /// <summary>
        /// The enum value "ECS_HELD".
        /// 
        /// </summary>
        ECS_HELD = 2,
        
        /// <summary>
        /// The enum value "ECS_RELEASING".
        /// 
        /// </summary>
        ECS_RELEASING = 3,
        
        /// <summary>
        /// The enum value "ECS_QUEUED".
        /// 
        /// </summary>
        ECS_QUEUED = 4,
        
        /// <summary>
        /// The enum value "ECS_OUTPUTTING".
        /// 
        /// </summary>
        ECS_OUTPUTTING = 5,
        
        /// <summary>
        /// The enum value "ECS_LABHOLD".
        /// 
        /// </summary>
        ECS_LABHOLD = 6,
        
        /// <summary>
        /// The enum value "ECS_ERROR".
        /// 
        /// </summary>
        ECS_ERROR = 7,
        
        /// <summary>
        /// The enum value "ECS_PURGED".
        /// 
        /// </summary>
        ECS_PURGED = 8,
        
        /// <summary>
        /// The enum value "ECS_CLAIMED".
        /// 
        /// </summary>
        ECS_CLAIMED = 9,
        
        /// <summary>
        /// The enum value "ECS_DONE".
        /// 
        /// </summary>
        ECS_DONE = 10,
        
        /// <summary>
        /// The enum value "ECS_TRYAGAIN".
        /// 
        /// </summary>
        ECS_TRYAGAIN = 11,

        // the names of the crib manager's earlier type library (OmCribCollection), as aliases
        cribStateInvalid = ECS_UNVERIFIED,
        cribStatePending = ECS_HELD,
        cribStateReleased = ECS_RELEASING,
        cribStateDispatched = ECS_QUEUED,
        cribStateActive = ECS_OUTPUTTING,
        cribStateOnHold = ECS_LABHOLD,
        cribStateCardCollision = ECS_ERROR,
        cribStateOutputConverted = ECS_CLAIMED,
        cribStateCompleted = ECS_DONE,
        // the order station's network queue: held for the network, failed on it
        CribStateNetworkRequired = ECS_HELD, CribStateNetworkFailed = ECS_ERROR,
    }
}
