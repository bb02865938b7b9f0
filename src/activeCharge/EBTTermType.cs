/*
 * COM-visible enum of three EBT term kinds, 0 to 2, defaulting to ENUM_CAT_E_NONE.
 */
namespace activeCharge {
    
    
    [System.Runtime.InteropServices.Guid("522F8E66-54D3-40BF-A420-FCB137542801")]
    public enum EBTTermType {
        
        ENUM_CAT_E_NONE = 0,
        
        ENUM_CAT_E_ATM = 1,
        
        ENUM_CAT_E_CAP = 2,
    }
}
