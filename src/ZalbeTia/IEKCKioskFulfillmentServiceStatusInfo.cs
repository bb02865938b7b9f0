/*
 * Declares a COM-imported interface through which managed code reads counters and limits held by a
 * native object, changes two settings, and steps values up or down one call at a time. The
 * interface has no managed state: every property read and method call is forwarded by the runtime
 * to the COM object, so two reads may return different values if the object changes in between. It
 * is declared as IUnknown-based, so calls go through the vtable in declaration order, and members
 * must not be reordered, added or removed here.
 */
namespace ZalbeTia {
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// The GUID is the interface ID the runtime uses in QueryInterface when a COM object is cast to
    /// this type; changing it makes that cast fail.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("317E094A-1D37-4B85-B0A2-94F1C7A283AD")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface IEKCKioskFulfillmentServiceStatusInfo {
        [System.Runtime.InteropServices.DispIdAttribute(0x60010000)]
        int PrepCyclesInProgress {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(0x60010001)]
        int MaxConcurrentProducts {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(0x60010002)]
        int ProductsOutputInProgress {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(0x60010003)]
        int MaxConcurrentProductsOutput {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// A read-write property takes two vtable slots, get then set, so the short type and the
        /// accessor order both matter for every call declared after it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0x60010004)]
        short QueuedRenditionPriorityDefault {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(0x60010006)]
        int MaxCompletedRequests {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// The Increase and Decrease methods take no argument and return nothing; a failing HRESULT
        /// from the COM object is turned into an exception by the runtime.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void IncreasePrepCyclesInProgress();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DecreasePrepCyclesInProgress();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void IncreaseMaxConcurrentProducts();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DecreaseMaxConcurrentProducts();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void IncreaseMaxConcurrentProductsOutput();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DecreaseMaxConcurrentProductsOutput();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void TriggerProcessRequests();
    }
}
