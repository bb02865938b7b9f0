/*
 * Declares a single-method COM-imported interface that asks a native object to render a job,
 * passing a job description and two callback objects.
 */
namespace ZalbeTia {
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Unlike the other interfaces here this one has no FDual type-library flag, so it is a plain
    /// vtable interface.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("8D865020-6152-11D5-A00A-E00350C10000")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCOutputRenditionRender {
        /// <summary>
        /// pUnkEvent and pUnkError are each paired with a Guid naming the interface to use on them,
        /// passed as a Guid value rather than the string form Fulfill takes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void PleaseRenderNow(
                    [System.Runtime.InteropServices.In()]
                    [System.Runtime.InteropServices.ComAliasName("ZalbeTia.OUTPUT_RENDER_JOB_INFO")] OUTPUT_RENDER_JOB_INFO jobInfo, 
                    [System.Runtime.InteropServices.In()]
                    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkEvent, 
                    [System.Runtime.InteropServices.In()] System.Guid iidEvent, 
                    [System.Runtime.InteropServices.In()]
                    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkError, 
                    [System.Runtime.InteropServices.In()] System.Guid iidError);
    }
}
