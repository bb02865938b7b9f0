/*
 * Declares a COM-imported interface of read-only properties describing an output rendition: a unit
 * count, three strings and a thumbnail object. Each getter is forwarded to the native object, and
 * string results arrive as BSTRs that the runtime converts to managed strings. Member order fixes
 * the vtable slots, so it must not change.
 */
namespace ZalbeTia {
    using System.Runtime.InteropServices;
    
    [System.Runtime.InteropServices.GuidAttribute("24EF50F1-6191-11D4-901D-000629453D16")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface IEKCOutputRenditionInformation {
        [System.Runtime.InteropServices.DispIdAttribute(0x60010000)]
        int NumberOfOutputUnits {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(0x60010001)]
        string Destination {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(0x60010002)]
        string Layout {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// IndexerName makes this a C# indexer while COM sees a parameterized property named
        /// Thumbnail, so callers write info[n] with an int argument.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0x60010003)]
        [System.Runtime.CompilerServices.IndexerName("Thumbnail")]
        object this[[System.Runtime.InteropServices.In()] int NumOfPixelsMaxInLargerDimension] {
            // The result is marshalled as IDispatch and typed object, so its members are reached
            // by late binding or by casting to an imported interface.
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(0x60010004)]
        string Type {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
}
