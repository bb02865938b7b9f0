/*
 * COM-visible enum of four function kinds, numbered 0 through 3, under a fixed Guid.
 */
namespace activeCharge {
    
    
    [System.Runtime.InteropServices.Guid("C1E48324-A6B1-4A9D-9707-0CA49FF7FFF4")]
    public enum BPASFunctionType {
        
        BPAS_FT_Trans = 0,
        
        BPAS_FT_Batch = 1,
        
        BPAS_FT_Download = 2,
        
        BPAS_FT_BatchPost = 3,
    }
}
