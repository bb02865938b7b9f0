/*
 * COM-visible enum of three debit term kinds, 0 to 2, defaulting to ENUM_CAT_D_NONE.
 */
namespace activeCharge {
    
    
    [System.Runtime.InteropServices.Guid("736F6BA7-EDFA-4DD1-9EED-1E5510404547")]
    public enum DebitTermType {
        
        ENUM_CAT_D_NONE = 0,
        
        ENUM_CAT_D_ATM = 1,
        
        ENUM_CAT_D_CAP = 2,
    }
}
