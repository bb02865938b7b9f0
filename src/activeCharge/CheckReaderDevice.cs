/*
 * COM-visible enum of check reader devices, numbered 0 to 3; an uninitialized value of this type
 * reads as CkRdNONE.
 */
namespace activeCharge {
    using System;
    
    
    [System.Runtime.InteropServices.Guid("D0C54D5E-0DE7-46AC-B00A-41E1E71C4EC2")]
    public enum CheckReaderDevice {
        CkRdNONE = 0,
        CkRdCheckMate_IVI_eNCheck2500 = 1,
        CkRdRDM_EC5000i = 2,
        CkRdCheckMate_CMR430 = 3,
    }
}
