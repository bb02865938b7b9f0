/*
 * Declares managed wrappers for three COM classes and their dual interfaces, so .NET code can
 * create those objects and call them. Each class wrapper implements a two-method interface, an
 * interface of the class's own name, and an event interface tied to a source interface. A sealed
 * sink helper is paired with each source interface. Calls on a wrapper's extern methods are passed
 * by the runtime to the underlying COM object, and the dispatch ids on a wrapper and on its
 * interface match.
 */
namespace RenleRex
{
    /// <summary>
    /// With no class interface generated and the type hidden in the type library, COM sees only the
    /// event interface this helper implements.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _IEPXCDCollectionEvents_SinkHelper : _IEPXCDCollectionEvents
    {
        /// <summary>
        /// Public so code outside the class can store a per-connection value in it, and starts at 0
        /// from the constructor.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Internal, so only code in this assembly can create a sink helper.
        /// </summary>
        internal _IEPXCDCollectionEvents_SinkHelper()
        {
            m_dwCookie = 0;
        }
    }
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _ICalbelorCDCollectionHelperEvents_SinkHelper : _ICalbelorCDCollectionHelperEvents
    {
        public int m_dwCookie;
        
        internal _ICalbelorCDCollectionHelperEvents_SinkHelper()
        {
            m_dwCookie = 0;
        }
    }
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _ICalbelorCDOrderRenditionEvents_SinkHelper : _ICalbelorCDOrderRenditionEvents
    {
        public int m_dwCookie;
        
        internal _ICalbelorCDOrderRenditionEvents_SinkHelper()
        {
            m_dwCookie = 0;
        }
    }
    
    /// <summary>
    /// ComImport with a Guid makes the runtime create the COM object registered under that class id
    /// when this class is instantiated; FCanCreate marks it as creatable.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("EF0720CD-3F43-4093-B2D7-DF8186C9ED2E")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfaces("RenleRex._IEPXCDCollectionEvents\0\0")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class EPXCDCollectionClass : IEPXCDCollection, EPXCDCollection, _IEPXCDCollectionEvents_Event
    {
        
        /// <summary>
        /// InternalCall with extern means there is no managed body; the runtime forwards the call
        /// to the COM object, and DispId 1 must stay equal to the id on the interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        public virtual extern void AddCDOrder([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] [System.Runtime.InteropServices.In()] object pUnk);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        public virtual extern void GetNumOrders(out int pNumOrders);
    }
    
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("4E094D27-558A-4979-885A-C4BF8D9DBD76")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfaces("RenleRex._ICalbelorCDCollectionHelperEvents\0\0")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class CalbelorCDCollectionHelperClass : ICalbelorCDCollectionHelper, CalbelorCDCollectionHelper, _ICalbelorCDCollectionHelperEvents_Event
    {
        
        /// <summary>
        /// Both objects are marshaled as IUnknown pointers; unlike AddCDOrder, no In attribute is
        /// given.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        public virtual extern void SetupCDCollectionSink([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pCDCollection, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pParent);
        
        /// <summary>
        /// Takes no arguments, so it acts on whatever state the COM object holds from an earlier
        /// call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        public virtual extern void CleanupCDCollectionSink();
    }
    
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("642FEB35-5B7E-48BD-9A99-3B22A0076B16")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfaces("RenleRex._ICalbelorCDOrderRenditionEvents\0\0")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class CalbelorCDOrderRenditionClass : ICalbelorCDOrderRendition, CalbelorCDOrderRendition, _ICalbelorCDOrderRenditionEvents_Event
    {
        
        /// <summary>
        /// Both values cross as 32-bit integers under dispatch id 1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        public virtual extern void AddProduct(int lProductId, int lNumCopiesToMake);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        public virtual extern void RemoveProduct(int lProductId);
    }
    
    /// <summary>
    /// For a ComImport interface the order of methods fixes the vtable slots, so reordering,
    /// inserting or removing methods makes calls land on the wrong COM method.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("505FEAFA-F50C-48FF-BE4A-CE845D159266")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IEPXCDCollection
    {
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        void AddCDOrder([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] [System.Runtime.InteropServices.In()] object pUnk);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        void GetNumOrders(out int pNumOrders);
    }
    
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("3126848B-B5B5-4DA2-BB2A-32319130BA7D")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface ICalbelorCDCollectionHelper
    {
        
        /// <summary>
        /// Same signature and marshaling as on CalbelorCDCollectionHelperClass; the two must be
        /// changed together.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        void SetupCDCollectionSink([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pCDCollection, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pParent);
        
        /// <summary>
        /// Second vtable slot after SetupCDCollectionSink.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        void CleanupCDCollectionSink();
    }
    
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("65F85EE6-08B6-4AF5-A1F1-C46877E96F7E")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface ICalbelorCDOrderRendition
    {
        
        /// <summary>
        /// Order here sets AddProduct in the first slot and RemoveProduct in the second, matching
        /// dispatch ids 1 and 2.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        void AddProduct(int lProductId, int lNumCopiesToMake);
        
        /// <summary>
        /// Takes only the product id, so there is no count of copies to pass.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        void RemoveProduct(int lProductId);
    }
}
