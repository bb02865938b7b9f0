/*
 * Declares an imported COM callback interface, bound through IUnknown, whose one method hands back
 * a success flag and a defect count.
 */
namespace JalviRia {
    using System.Runtime.InteropServices;
    
    
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("B0BD3557-503E-492B-949C-14F193E520A0")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    public interface IImxAdvRedEyeAsyncDetectCB {
        
        /// <summary>
        /// The sink helper implements this method by passing both arguments, unchanged, to its
        /// delegate.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DetectionDone([System.Runtime.InteropServices.In()] bool bSuccessful, [System.Runtime.InteropServices.In()] int nDefects);
    }
}
