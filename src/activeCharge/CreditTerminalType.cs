/*
 * COM-visible enum of four credit terminal kinds with the values 0 to 3; ENUM_TERM_CR_NONE is the
 * zero default.
 */
namespace activeCharge {
    using System;
    
    
    [System.Runtime.InteropServices.Guid("C32F7E08-5ED5-491E-91AC-0DA5B5B4DBDA")]
    public enum CreditTerminalType {
        
        ENUM_TERM_CR_NONE = 0,
        
        ENUM_TERM_CR_SELFSERVE_LIMITED = 1,
        
        ENUM_TERM_CR_SELFSERVE = 2,
        
        ENUM_TERM_CR_CAP = 3,
    }
}
