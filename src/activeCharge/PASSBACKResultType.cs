/*
 * COM-visible result codes: 0 means success, 1 to 8 name failures, and -1 is the unknown case.
 */
namespace activeCharge {
    using System;
    
    
    [System.Runtime.InteropServices.Guid("9F50B766-2307-4769-9406-39CC21177EAB")]
    public enum PASSBACKResultType {
        
        /// <summary>
        /// Because the unknown case is -1, an uninitialized value of this type reads as
        /// PASSBACK_SUCCESS and not as PASSBACK_UNKNOWN.
        /// </summary>
        PASSBACK_UNKNOWN = -1,
        
        PASSBACK_SUCCESS = 0,
        
        PASSBACK_CREATE_FAILURE = 1,
        
        PASSBACK_LOAD_FAILURE = 2,
        
        PASSBACK_SAVE_FAILURE = 3,
        
        PASSBACK_ADD_FAILURE = 4,
        
        PASSBACK_REMOVE_FAILURE = 5,
        
        PASSBACK_UPDATE_FAILURE = 6,
        
        PASSBACK_ENCRYPT_FAILURE = 7,
        
        PASSBACK_INVALID_INDEX = 8,
    }
}
