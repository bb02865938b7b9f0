/*
 * COM-visible enum of two orientations, where xPortrait (0) is the default.
 */
namespace activeCharge {
    
    
    [System.Runtime.InteropServices.Guid("9305B536-C3AE-4714-ACAC-1DAA42555158")]
    public enum DocOrientationType {
        
        xPortrait = 0,
        
        xLandscape = 1,
    }
}
