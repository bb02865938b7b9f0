/*
 * COM-visible enum of four credit term kinds, numbered 0 to 3, with ENUM_CAT_C_NONE as the zero
 * default.
 */
namespace activeCharge {
    
    
    [System.Runtime.InteropServices.Guid("31007891-3D44-449D-BD6D-19103A7B425B")]
    public enum CreditTermType {
        
        ENUM_CAT_C_NONE = 0,
        
        ENUM_CAT_C_SELFSERVE_LIMITED = 1,
        
        ENUM_CAT_C_SELFSERVE = 2,
        
        ENUM_CAT_C_CAP = 3,
    }
}
