/*
 * Turns the DetectionDone callback into a call on a managed delegate: when COM calls
 * DetectionDone, both arguments go to m_DetectionDoneDelegate if one has been set.
 */
namespace JalviRia {
    
    
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class IImxAdvRedEyeAsyncDetectCB_SinkHelper : IImxAdvRedEyeAsyncDetectCB {
        
        public IImxAdvRedEyeAsyncDetectCB_DetectionDoneEventHandler m_DetectionDoneDelegate;
        
        public int m_dwCookie;

        public void DetectionDone(bool bSuccessful, int nDefects) {
            // With no delegate assigned, the call does nothing, so any callback that arrives
            // before the delegate is set is lost.
            if ((this.m_DetectionDoneDelegate != null)) {
                this.m_DetectionDoneDelegate(bSuccessful, nDefects);
                return;
            }
        }

        internal IImxAdvRedEyeAsyncDetectCB_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_DetectionDoneDelegate = null;
        }
    }
}
