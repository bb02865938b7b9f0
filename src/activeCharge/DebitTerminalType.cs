/*
 * COM-visible enum of three debit terminal kinds, numbered 0 to 2, whose zero default is
 * ENUM_TERM_DBT_NONE.
 */
namespace activeCharge {
    using System;
    
    
    [System.Runtime.InteropServices.Guid("1F8E0132-F0C9-422C-8813-ACB8BF841A3F")]
    public enum DebitTerminalType {
        
        ENUM_TERM_DBT_NONE = 0,
        
        ENUM_TERM_DBT_AUTODISP = 1,
        
        ENUM_TERM_DBT_CAP = 2,
    }
}
