/*
 * COM-visible enum of seven file type codes, TTYPE_CLR through TTYPE_DUP, numbered 0 to 6 in
 * order; TTYPE_CLR is the zero default.
 */
namespace activeCharge {
    using System;
    
    
    [System.Runtime.InteropServices.Guid("265B7105-2C82-4173-AD7B-81DF7CA528A5")]
    public enum FileType {
        
        TTYPE_CLR = 0,
        
        TTYPE_INP = 1,
        
        TTYPE_PRO = 2,
        
        TTYPE_XML = 3,
        
        TTYPE_INF = 4,
        
        TTYPE_BCH = 5,
        
        TTYPE_DUP = 6,
    }
}
