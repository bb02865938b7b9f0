/*
 * Exposes native print-rendition and printer-selection COM components to managed code as
 * runtime-callable wrappers. Each class carries a CLSID, so constructing it with new asks COM to
 * create the native object, and every class member is an extern stub whose body the runtime
 * supplies by forwarding the call to that object. The three rendition classes share a common
 * surface: adding and removing products by id, an order id, starting, continuing or cancelling
 * fulfilment, and reporting print counts. That surface is often implemented once publicly and
 * again explicitly per interface, so which native entry point runs depends on the reference type
 * used to make the call. Two of the classes also publish event source interfaces, and the enums
 * and delegate give the numeric codes and handler shape for those callbacks, while all state lives
 * in the native objects because the wrappers declare no fields.
 */
namespace EPXPRINTRENDITIONSLib
{

    /// <summary>
    /// ComImport with this Guid binds the type to the native class with that CLSID, so casting an
    /// instance to any listed interface is answered by a QueryInterface on the native object.
    /// ClassInterface((short)0) means no extra class interface is generated, so members are reached
    /// only through the declared interfaces. TypeLibType flag 2 marks the class as creatable.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.ClassInterface((short)0)]
    [global::System.Runtime.InteropServices.TypeLibType((short)2)]
    [global::System.Runtime.InteropServices.Guid("F230E2DB-74EE-473C-9BB1-41A1AD958077")]
    public class EpxMultiPartialPrintRenditionClass : global::EPXPRINTRENDITIONSLib.IEpxMultiPartialPrintRenditionDisp, global::EPXPRINTRENDITIONSLib.EpxMultiPartialPrintRendition, global::EPXPRINTRENDITIONSLib.IEpxMultiPartialPrintRendition, global::EPXPRINTRENDITIONSLib.IEpxRenditionSetup, global::EPXPRINTRENDITIONSLib.IEpxRenditionSetup2, global::EPXPRINTRENDITIONSLib.IEpxPrintRendition2, global::EPXPRINTRENDITIONSLib.IEKCStagedOutputRendition, global::EPXPRINTRENDITIONSLib.IEpxPrintJobCoordinator2, global::EPXPRINTRENDITIONSLib.IEpxRenditionPrintCount, global::EPXPRINTRENDITIONSLib.IEpxMultiPartialPrintRendition2
    {

        /// <summary>
        /// Public virtual stub with dispatch id 4, the id a late-bound caller uses when invoking it
        /// by name. It also satisfies any listed interface that declares a matching AddProduct and
        /// is not given its own explicit implementation below.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(4)]
        public virtual extern void AddProduct(int lProductId);

        /// <summary>
        /// Mirrors AddProduct with dispatch id 5. As with every extern stub here, a failing HRESULT
        /// from the native side reaches the caller as an exception rather than as a return value.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(5)]
        public virtual extern void RemoveProduct(int lProductId);

        /// <summary>
        /// Three-argument form of product registration with dispatch id 6. The In attributes mark
        /// each int as caller-to-callee only, which is already the default for value types passed
        /// by value.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(6)]
        public virtual extern void AddProduct2([global::System.Runtime.InteropServices.In()] int lProductId, [global::System.Runtime.InteropServices.In()] int lNumCopiesToMake, [global::System.Runtime.InteropServices.In()] int lNumPRsForThisBOProd);

        /// <summary>
        /// Implemented explicitly, so this string property is reachable only through an
        /// IEpxMultiPartialPrintRendition reference. The getter turns the returned BSTR into a
        /// managed string, and the setter converts the managed string into a BSTR for the native
        /// side.
        /// </summary>
        extern string global::EPXPRINTRENDITIONSLib.IEpxMultiPartialPrintRendition.MultiUpProduct
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Explicit int property of the same interface. Each get or set is a separate native call,
        /// and the wrapper keeps no cached copy.
        /// </summary>
        extern int global::EPXPRINTRENDITIONSLib.IEpxMultiPartialPrintRendition.CutListIndex
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// IEpxRenditionSetup and IEpxRenditionSetup2 each declare an int OrderId, and
        /// IEKCStagedOutputRendition declares a string OrderId, so each needs its own explicit
        /// implementation. This class has no public OrderId, so cast the instance to the interface
        /// whose OrderId you mean.
        /// </summary>
        extern int global::EPXPRINTRENDITIONSLib.IEpxRenditionSetup.OrderId
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// These explicit forms bind to IEpxRenditionSetup's own slots, so a call through that
        /// interface enters through its vtable rather than through the public DispId 4 and 5 stubs.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void global::EPXPRINTRENDITIONSLib.IEpxRenditionSetup.AddProduct(int lProductId);

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void global::EPXPRINTRENDITIONSLib.IEpxRenditionSetup.RemoveProduct(int lProductId);

        /// <summary>
        /// Nothing in the wrapper ties this to IEpxRenditionSetup.OrderId; any link between the two
        /// values lives in the native object.
        /// </summary>
        extern int global::EPXPRINTRENDITIONSLib.IEpxRenditionSetup2.OrderId
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void global::EPXPRINTRENDITIONSLib.IEpxRenditionSetup2.AddProduct(int lProductId);

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void global::EPXPRINTRENDITIONSLib.IEpxRenditionSetup2.RemoveProduct(int lProductId);

        /// <summary>
        /// IEpxRenditionSetup2 adds the three-argument AddProduct2 alongside the single-id forms,
        /// again bound to that interface's own slot.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void global::EPXPRINTRENDITIONSLib.IEpxRenditionSetup2.AddProduct2([global::System.Runtime.InteropServices.In()] int lProductId, [global::System.Runtime.InteropServices.In()] int lNumCopiesToMake, [global::System.Runtime.InteropServices.In()] int lNumPRsForThisBOProd);

        /// <summary>
        /// Passes pUnk as a raw IUnknown pointer, and both refiid and OrderId as BSTRs. OrderId
        /// here is a string, unlike the int OrderId properties, so a caller holding an int id has
        /// to format it as text first.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void InitiateFulfill([global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnk, [global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string refiid, [global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string OrderId);

        /// <summary>
        /// Forwards a single int by value. The stub does no checking, so which values are accepted
        /// is decided by the native object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ContinueFulfill([global::System.Runtime.InteropServices.In()] int MagicCookie);

        /// <summary>
        /// Parameterless and public. Like the two fulfilment calls above, it implicitly satisfies
        /// IEKCStagedOutputRendition, whose member order fixes the vtable slot the call lands in.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Cancel();

        /// <summary>
        /// Read-only string form of the order id, reachable only by casting to
        /// IEKCStagedOutputRendition. That interface declares no setter.
        /// </summary>
        extern string global::EPXPRINTRENDITIONSLib.IEKCStagedOutputRendition.OrderId
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Print-count data crosses as two BSTRs and an int. nTotalPrints is a signed 32-bit value,
        /// so counts above 2147483647 cannot be passed.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetPrintCountInfo([global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrPrintTaskName, [global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrMachineName, [global::System.Runtime.InteropServices.In()] int nTotalPrints);

        /// <summary>
        /// Read-write int on the second multi-partial interface. The wrapper does not relate it to
        /// HasVirtualProductId; any rule linking the two is enforced natively.
        /// </summary>
        extern int global::EPXPRINTRENDITIONSLib.IEpxMultiPartialPrintRendition2.VirtualProductId
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// Read-write flag on the native object. The wrapper only converts the bool across the COM
        /// boundary in each direction.
        /// </summary>
        extern bool global::EPXPRINTRENDITIONSLib.IEpxMultiPartialPrintRendition2.SharesWithOtherRenditions
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// Getter only, so managed code can read this flag but cannot change it through this
        /// interface.
        /// </summary>
        extern bool global::EPXPRINTRENDITIONSLib.IEpxMultiPartialPrintRendition2.HasVirtualProductId
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }

    /// <summary>
    /// Wraps a second native class with its own CLSID. ComSourceInterfaces lists two event source
    /// interfaces as one null-separated string ending in a double null. The runtime uses that list
    /// to connect handlers added through the _Event interfaces to the native object's connection
    /// points.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.TypeLibType((short)2)]
    [global::System.Runtime.InteropServices.ComSourceInterfaces("EPXPRINTRENDITIONSLib._IEpxPrintOrderRenditionEvents\0EPXPRINTRENDITIONSLib.IEKCStagedOutputRenditionEvents" +
        "\0\0")]
    [global::System.Runtime.InteropServices.Guid("1F12E66D-1233-4AB0-936C-6096146B8B05")]
    [global::System.Runtime.InteropServices.ClassInterface((short)0)]
    public class EpxPrintOrderRenditionClass : global::EPXPRINTRENDITIONSLib.IEpxPrintOrderRendition, global::EPXPRINTRENDITIONSLib.EpxPrintOrderRendition, global::EPXPRINTRENDITIONSLib._IEpxPrintOrderRenditionEvents_Event, global::EPXPRINTRENDITIONSLib.IEKCStagedOutputRendition, global::EPXPRINTRENDITIONSLib.IEpxRenditionSetup, global::EPXPRINTRENDITIONSLib.IEpxRenditionPreviewImage, global::EPXPRINTRENDITIONSLib.IEpxRenditionPrintCount, global::EPXPRINTRENDITIONSLib.IEKCStagedOutputRenditionEvents_Event
    {

        /// <summary>
        /// Uses the same product calls as the multi-partial class but with dispatch ids 1 and 2.
        /// Dispatch ids therefore belong to each class and cannot be copied from one wrapper to
        /// another.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1)]
        public virtual extern void AddProduct(int lProductId);

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(2)]
        public virtual extern void RemoveProduct(int lProductId);

        /// <summary>
        /// Unlike the multi-partial class, this class exposes a public int OrderId with dispatch id
        /// 3, and both accessors are extern calls. The explicit IEpxRenditionSetup.OrderId below is
        /// still a separate binding.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(3)]
        public virtual extern int OrderId { [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Returns the native IUnknown wrapped as a managed object. Callers must cast it to the
        /// interface they expect; that cast performs a QueryInterface and throws
        /// InvalidCastException if the interface is not supported.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(4)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        public virtual extern object GetPreviewChain();

        /// <summary>
        /// Uses dispatch id 7 for the three-argument form. In this class the public members use ids
        /// 1, 2, 3, 4 and 7, so 5 and 6 are unused.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(7)]
        public virtual extern void AddProduct2(int lProductId, int lNumCopiesToMake, int lNumPRsForThisBOProd);

        /// <summary>
        /// Has the same signature as the fulfilment calls of the other two rendition classes. Code
        /// holding an IEKCStagedOutputRendition reference can therefore drive any of them.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void InitiateFulfill([global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnk, [global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string refiid, [global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string OrderId);

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ContinueFulfill([global::System.Runtime.InteropServices.In()] int MagicCookie);

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Cancel();

        /// <summary>
        /// Explicit string OrderId for the staged-output interface, existing alongside the public
        /// int OrderId above. A cast picks which one is called.
        /// </summary>
        extern string global::EPXPRINTRENDITIONSLib.IEKCStagedOutputRendition.OrderId
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Explicit int OrderId for IEpxRenditionSetup. Because the public OrderId is also an int,
        /// casting changes only the interface slot used, not the value type.
        /// </summary>
        extern int global::EPXPRINTRENDITIONSLib.IEpxRenditionSetup.OrderId
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void global::EPXPRINTRENDITIONSLib.IEpxRenditionSetup.AddProduct(int lProductId);

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void global::EPXPRINTRENDITIONSLib.IEpxRenditionSetup.RemoveProduct(int lProductId);

        /// <summary>
        /// Explicit GetPreviewChain for IEpxRenditionPreviewImage, bound separately from the public
        /// dispatch-id 4 method above.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        extern object global::EPXPRINTRENDITIONSLib.IEpxRenditionPreviewImage.GetPreviewChain();

        /// <summary>
        /// Same print-count signature and marshalling as in the multi-partial class.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetPrintCountInfo([global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrPrintTaskName, [global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrMachineName, [global::System.Runtime.InteropServices.In()] int nTotalPrints);
    }

    /// <summary>
    /// Third rendition wrapper with a single event source interface, again given as a
    /// null-separated list ending in a double null. It lists four IEpxPrintRendition interfaces,
    /// from IEpxPrintRendition to IEpxPrintRendition4, where the other two rendition classes list
    /// at most one.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.ClassInterface((short)0)]
    [global::System.Runtime.InteropServices.Guid("8B0F8079-DB77-4137-B17F-53B1ABA134CC")]
    [global::System.Runtime.InteropServices.TypeLibType((short)2)]
    [global::System.Runtime.InteropServices.ComSourceInterfaces("EPXPRINTRENDITIONSLib._IEpxPrintRenditionEvents\0\0")]
    public class EpxPrintRenditionClass : global::EPXPRINTRENDITIONSLib.IEpxPrintRendition, global::EPXPRINTRENDITIONSLib.EpxPrintRendition, global::EPXPRINTRENDITIONSLib._IEpxPrintRenditionEvents_Event, global::EPXPRINTRENDITIONSLib.IEpxPrintRendition2, global::EPXPRINTRENDITIONSLib.IEpxPrintRendition3, global::EPXPRINTRENDITIONSLib.IEpxPrintRendition4, global::EPXPRINTRENDITIONSLib.IEKCStagedOutputRendition, global::EPXPRINTRENDITIONSLib.IEpxRenditionSetup, global::EPXPRINTRENDITIONSLib.IEpxRenditionPreviewImage, global::EPXPRINTRENDITIONSLib.IEpxPrintJobCoordinator3, global::EPXPRINTRENDITIONSLib.IEpxRenditionPrintCount
    {

        /// <summary>
        /// The public members of this class use dispatch ids 1, 2, 5 and 7. There is no public
        /// OrderId, so both the int and the string order ids are reachable only through casts.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1)]
        public virtual extern void AddProduct(int lProductId);

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(2)]
        public virtual extern void RemoveProduct(int lProductId);

        /// <summary>
        /// Returns the preview chain as IUnknown. This method carries dispatch id 5, whereas the
        /// same method in EpxPrintOrderRenditionClass uses 4.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(5)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        public virtual extern object GetPreviewChain();

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(7)]
        public virtual extern void AddProduct2(int lProductId, int lNumCopiesToMake, int lNumPRsForThisBOProd);

        /// <summary>
        /// Fulfilment entry points marshal exactly as in the other rendition classes: IUnknown for
        /// pUnk, BSTR for the two strings, and a by-value int cookie.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void InitiateFulfill([global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnk, [global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string refiid, [global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string OrderId);

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ContinueFulfill([global::System.Runtime.InteropServices.In()] int MagicCookie);

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Cancel();

        /// <summary>
        /// Explicit string OrderId for IEKCStagedOutputRendition, kept apart from the int OrderId
        /// of IEpxRenditionSetup below.
        /// </summary>
        extern string global::EPXPRINTRENDITIONSLib.IEKCStagedOutputRendition.OrderId
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        extern int global::EPXPRINTRENDITIONSLib.IEpxRenditionSetup.OrderId
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void global::EPXPRINTRENDITIONSLib.IEpxRenditionSetup.AddProduct(int lProductId);

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void global::EPXPRINTRENDITIONSLib.IEpxRenditionSetup.RemoveProduct(int lProductId);

        /// <summary>
        /// Explicit GetPreviewChain for IEpxRenditionPreviewImage, bound separately from the public
        /// dispatch-id 5 method.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        extern object global::EPXPRINTRENDITIONSLib.IEpxRenditionPreviewImage.GetPreviewChain();

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetPrintCountInfo([global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrPrintTaskName, [global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrMachineName, [global::System.Runtime.InteropServices.In()] int nTotalPrints);
    }

    /// <summary>
    /// Printer-selection wrapper with its own CLSID. It offers two selection calls, one per listed
    /// selection interface, and declares no event sources.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.TypeLibType((short)2)]
    [global::System.Runtime.InteropServices.Guid("371EFE04-1DD7-4AD8-A534-BAA3AD845BB7")]
    [global::System.Runtime.InteropServices.ClassInterface((short)0)]
    public class EpxStdPrinterSelectorClass : global::EPXPRINTRENDITIONSLib.IEpxPrinterSelection, global::EPXPRINTRENDITIONSLib.EpxStdPrinterSelector, global::EPXPRINTRENDITIONSLib.IEpxPrinterSelection2
    {

        /// <summary>
        /// Takes the order as an IUnknown and the product ids as a VARIANT, because
        /// UnmanagedType.Struct on an object parameter means VARIANT. An int[] passed here travels
        /// as a VARIANT holding a SAFEARRAY of 32-bit ints. The result is a managed wrapper around
        /// an IUnknown that the caller must cast.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        public virtual extern object SelectPrinter([global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkOrder, [global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object pArrayProductIds);

        /// <summary>
        /// Replaces the order object and id array with plain int order and product ids plus an
        /// interface pointer. The static type requires the argument to implement IEpxLPInfo.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        public virtual extern object SelectPrinter2([global::System.Runtime.InteropServices.In()] int lOrderId, [global::System.Runtime.InteropServices.In()] int nProductId, [global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::EPXPRINTRENDITIONSLib.IEpxLPInfo pLPInfo);
    }

    /// <summary>
    /// The explicit values must match the codes the native side uses, so renumbering members would
    /// misread completion codes received from COM.
    /// </summary>
    public enum IEKCCompletionCode
    {

        IEKCCompletionCode_SUCCESS = 0,

        IEKCCompletionCode_ERROR = 1,

        IEKCCompletionCode_CANCELLED = 2,

        /// <summary>
        /// UNKNOWN is 3, not 0, so a default-initialised variable of this enum reads as SUCCESS
        /// rather than UNKNOWN.
        /// </summary>
        IEKCCompletionCode_UNKNOWN = 3,
    }

    /// <summary>
    /// Values are not contiguous: 0 to 3, then 2000, 2050, 2051, 2100 and 2101. Code that
    /// range-checks these codes or uses them as array indexes has to allow for the gaps.
    /// </summary>
    public enum IEKCOutputRenditionEventCodes
    {

        /// <summary>
        /// UNKNOWN is 0 here, so unlike IEKCCompletionCode, the default value of this enum is its
        /// unknown member.
        /// </summary>
        IEKCOutputRenditionEventCodes_UNKNOWN = 0,

        IEKCOutputRenditionEventCodes_NEEDFLOPPY = 1,

        IEKCOutputRenditionEventCodes_DONEWITHFLOPPY = 2,

        IEKCOutputRenditionEventCodes_PRINTJOB_EXPOSED = 3,

        /// <summary>
        /// Begins a separate block at 2000. Enum.IsDefined returns false for any int in the gaps,
        /// such as 4 or 2001.
        /// </summary>
        IEKCOutputRenditionEventCodes_PN_CONNECT = 2000,

        IEKCOutputRenditionEventCodes_PN_UPLOAD_PROGRESS_XY = 2050,

        IEKCOutputRenditionEventCodes_PN_UPLOAD_PROGRESS_X = 2051,

        IEKCOutputRenditionEventCodes_PN_ORDER_SEND = 2100,

        IEKCOutputRenditionEventCodes_PN_ORDER_RECEIVE = 2101,
    }

    /// <summary>
    /// Handler signature for an OperationOutputStart event, receiving the order id as a string
    /// converted from a BSTR. ComVisible(false) keeps this managed delegate type out of what COM
    /// sees.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IEKCStagedOutputRenditionEvents_OperationOutputStartEventHandler([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string OrderId);

    /// <summary>
    /// Managed declaration of the native staged-output interface. InterfaceType((short)1) makes it
    /// IUnknown-based, so calls go through its vtable in declaration order. Inserting, removing or
    /// reordering members would send calls to the wrong native method. TypeLibType flag 256 marks
    /// it as OLE Automation compatible.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.TypeLibType((short)256)]
    [global::System.Runtime.InteropServices.Guid("F74C8470-8006-494A-97BB-27DC848AFDA6")]
    [global::System.Runtime.InteropServices.InterfaceType((short)1)]
    public interface IEKCStagedOutputRendition
    {

        /// <summary>
        /// First slot after IUnknown's three methods. The arguments marshal as in the class stubs:
        /// pUnk as an IUnknown pointer, refiid and OrderId as BSTRs.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void InitiateFulfill([global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnk, [global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string refiid, [global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string OrderId);

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ContinueFulfill([global::System.Runtime.InteropServices.In()] int MagicCookie);

        /// <summary>
        /// ContinueFulfill and Cancel take the second and third slots in that order, so the
        /// classes' public stubs of the same names reach native code through these positions.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Cancel();

        /// <summary>
        /// Declared last, so its getter takes the slot after Cancel. The DispId only matters to
        /// late-bound callers and does not move the vtable position.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1610678275)]
        string OrderId
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
    }
}
