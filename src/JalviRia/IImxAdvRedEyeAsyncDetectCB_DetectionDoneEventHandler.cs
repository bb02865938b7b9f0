/*
 * A delegate with the same two arguments as DetectionDone; ComVisible(false) keeps it out of what
 * COM sees.
 */
namespace JalviRia {
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void IImxAdvRedEyeAsyncDetectCB_DetectionDoneEventHandler([System.Runtime.InteropServices.In()] bool bSuccessful, [System.Runtime.InteropServices.In()] int nDefects);
}
