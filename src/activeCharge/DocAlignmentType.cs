/*
 * COM-visible enum of four alignment choices, 0 to 3, with bNone as the zero default.
 */
namespace activeCharge {
    using System;
    
    
    [System.Runtime.InteropServices.Guid("AA65DEE8-C4F7-4B0E-A46B-F4F91D21B1C3")]
    public enum DocAlignmentType {
        
        bNone = 0,
        
        bLeft = 1,
        
        bCenter = 2,
        
        bRight = 3,
    }
}
