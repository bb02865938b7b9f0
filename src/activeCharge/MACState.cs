/*
 * COM-visible enum of five states from msIdle (0, the default) to msFail (4), passed by reference
 * in __PCCEBT_SinkHelper.MAC.
 */
namespace activeCharge {
    
    
    [System.Runtime.InteropServices.Guid("00C13968-9F70-4FE2-A042-56E793B9FAC5")]
    public enum MACState {
        
        msIdle = 0,
        
        msGenerate = 1,
        
        msVerify = 2,
        
        msSuccess = 3,
        
        msFail = 4,
    }
}
