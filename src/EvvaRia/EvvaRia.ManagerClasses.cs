/*
 * Declares runtime-callable wrappers for four COM classes, so that managed code can create them
 * with new and call their native implementations. Each class carries a CLSID in its Guid
 * attribute. Constructing a class makes the runtime create that COM object. Every extern member is
 * forwarded to the native object instead of running as managed code. The public virtual members
 * carry DispIds and are reached directly on the class type. The explicit interface members are
 * reached only after casting the instance to that interface, and the cast makes the runtime query
 * the native object for it.
 */
namespace EvvaRia {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Reflection;
    using System.Collections;

    /// <summary>
    /// ComImport with this Guid makes new WELBEREXCreativeSelectionClass() create the COM object
    /// registered under this CLSID, and creation throws a COMException if that class isn't
    /// registered. ClassInterfaceType.None means no class interface is generated, so callers work
    /// through the listed interfaces. DefaultMember lets late-bound callers treat Item as the
    /// default member.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("5EF4BFE9-6A81-11D3-8A3B-00104BA0B711")]
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [DefaultMember("Item")]
    public class WELBEREXCreativeSelectionClass : IEKCCreativeSelectionDisp, WELBEREXCreativeSelection, IEKCCreativeSelection, IEKCCreativeSelection2, IEnumerable {
        /// <summary>
        /// As a public virtual member, this also implicitly implements any same-signature
        /// InitObject on the listed interfaces that isn't implemented explicitly below, following
        /// C# interface mapping.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void InitObject();
        /// <summary>
        /// The result is marshaled from a VARIANT, so its managed type depends on what the native
        /// object puts there, and callers must check or cast it. The value of flags passes through
        /// unchanged.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetItemsInSelection([In] int flags);
        /// <summary>
        /// DispId 0 is the standard DISPID_VALUE. Together with DefaultMember it makes Item the
        /// default member for late-bound access, so obj(3) in VB resolves to Item(3). The result is
        /// an IDispatch pointer wrapped as an object, and the managed side checks neither bounds
        /// nor null.
        /// </summary>
        [DispId(0)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Item([In] int index);
        /// <summary>
        /// DispId -4 is DISPID_NEWENUM. The custom marshaler wraps the native IEnumVARIANT in a
        /// managed IEnumerator, which is what lets foreach run over this class. Each element
        /// arrives as a VARIANT converted to object.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();
        /// <summary>
        /// Explicit implementations can only be called through a reference typed as
        /// IEKCCreativeSelection. Such a call goes to that interface's slot on the native object,
        /// not through the public member above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCCreativeSelection.InitObject();
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern object IEKCCreativeSelection.GetItemsInSelection([In] int flags);
        /// <summary>
        /// CurrentQueryString, CurrentDatabasePath and DatabaseFolderFieldName have no public
        /// counterpart on the class. A caller must cast to IEKCCreativeSelection or
        /// IEKCCreativeSelection2 to read or set them, and the strings cross as BSTRs in both
        /// directions.
        /// </summary>
        extern string IEKCCreativeSelection.CurrentQueryString {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        extern string IEKCCreativeSelection.CurrentDatabasePath {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        extern string IEKCCreativeSelection.DatabaseFolderFieldName {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        /// <summary>
        /// Count is likewise reachable only through an interface cast, since the class declares no
        /// public Count.
        /// </summary>
        extern int IEKCCreativeSelection.Count {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        extern object IEKCCreativeSelection.Item([In] int index);
        /// <summary>
        /// IEKCCreativeSelection2 repeats the member names of IEKCCreativeSelection. Each set is
        /// declared separately so that a call through either interface goes to that interface's own
        /// slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCCreativeSelection2.InitObject();
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern object IEKCCreativeSelection2.GetItemsInSelection([In] int flags);
        extern string IEKCCreativeSelection2.CurrentQueryString {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        extern string IEKCCreativeSelection2.CurrentDatabasePath {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        extern string IEKCCreativeSelection2.DatabaseFolderFieldName {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        extern int IEKCCreativeSelection2.Count {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern object IEKCCreativeSelection2.Item([In] int index);
        /// <summary>
        /// _NewEnum returns the raw enumerator as IUnknown, without the custom marshaler used by
        /// GetEnumerator, so a caller using it must cast the result itself. A foreach over the
        /// class goes through GetEnumerator instead.
        /// </summary>
        extern object IEKCCreativeSelection2._NewEnum {
            [return: MarshalAs(UnmanagedType.IUnknown)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// PathRoot is declared only for IEKCCreativeSelection2, so it needs a cast to that
        /// interface. The cast throws InvalidCastException if the native object doesn't support the
        /// interface.
        /// </summary>
        extern string IEKCCreativeSelection2.PathRoot {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
    }

    /// <summary>
    /// Besides IEKCInputDeviceMgrDisp and WELBEREXDiwInputMgr, this wrapper implements only
    /// IEKCInputDeviceMgr. Each member is therefore declared twice: once public with a DispId, and
    /// once explicitly for that interface.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("98509ABE-935B-11D1-A00B-00609753E52B")]
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    public class WELBEREXDiwInputMgrClass : IEKCInputDeviceMgrDisp, WELBEREXDiwInputMgr, IEKCInputDeviceMgr {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void InitObject();
        /// <summary>
        /// pBrokerUnk is marshaled as IUnknown, so any COM-visible object or RCW can be passed. The
        /// result is a VARIANT converted to object, and the caller must check its managed type.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetAllBrokeredDevices([MarshalAs(UnmanagedType.IUnknown)] [In] object pBrokerUnk);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetDevices([In] int flags);
        /// <summary>
        /// classID crosses as a BSTR. The returned object is IUnknown-wrapped, so the caller casts
        /// it to the interface it needs, and that cast performs QueryInterface on the native
        /// object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object GetASpecifiedDevice([MarshalAs(UnmanagedType.BStr)] [In] string classID);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object GetAnyDevice([MarshalAs(UnmanagedType.IUnknown)] [In] object pBrokerUnk);
        /// <summary>
        /// The int result is passed straight back from the native call, and its values are set by
        /// the native implementation.
        /// </summary>
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int IsBroker([MarshalAs(UnmanagedType.IUnknown)] [In] object pUnkBroker);
        /// <summary>
        /// The returned BSTR is converted by the marshaler into a managed string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string GetDeviceDescString([MarshalAs(UnmanagedType.IUnknown)] [In] object pBrokerUnk);
        /// <summary>
        /// These explicit members mirror the public ones one for one. A call through an
        /// IEKCInputDeviceMgr reference uses these members, while a call on the class type uses the
        /// DispId-tagged public members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCInputDeviceMgr.InitObject();
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern object IEKCInputDeviceMgr.GetAllBrokeredDevices([MarshalAs(UnmanagedType.IUnknown)] [In] object pBrokerUnk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCInputDeviceMgr.GetDevices([In] int flags);
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern object IEKCInputDeviceMgr.GetASpecifiedDevice([In] [MarshalAs(UnmanagedType.BStr)] string classID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        extern object IEKCInputDeviceMgr.GetAnyDevice([MarshalAs(UnmanagedType.IUnknown)] [In] object pBrokerUnk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IEKCInputDeviceMgr.IsBroker([MarshalAs(UnmanagedType.IUnknown)] [In] object pUnkBroker);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IEKCInputDeviceMgr.GetDeviceDescString([MarshalAs(UnmanagedType.IUnknown)] [In] object pBrokerUnk);
    }

    /// <summary>
    /// Unlike the input manager, this wrapper also lists IEKCOutputDeviceMgr2. As a result the same
    /// seven members appear three times: once public and once for each interface.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("98509AC0-935B-11D1-A00B-00609753E52B")]
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    public class WELBEREXDiwOutputMgrClass : IEKCOutputDeviceMgrDisp, WELBEREXDiwOutputMgr, IEKCOutputDeviceMgr, IEKCOutputDeviceMgr2 {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void InitObject();
        /// <summary>
        /// As with the input manager, this result is a VARIANT converted to object, and its managed
        /// type depends on what the native side returns.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetAllBrokeredDevices([In] [MarshalAs(UnmanagedType.IUnknown)] object pBrokerUnk);
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetDevices([In] int flags);
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object GetASpecifiedDevice([MarshalAs(UnmanagedType.BStr)] [In] string classID);
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object GetAnyDevice([MarshalAs(UnmanagedType.IUnknown)] [In] object pBrokerUnk);
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int IsBroker([MarshalAs(UnmanagedType.IUnknown)] [In] object pUnkBroker);
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetDeviceDescString([In] [MarshalAs(UnmanagedType.IUnknown)] object pBrokerUnk);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IEKCOutputDeviceMgr.InitObject();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCOutputDeviceMgr.GetAllBrokeredDevices([MarshalAs(UnmanagedType.IUnknown)] [In] object pBrokerUnk);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCOutputDeviceMgr.GetDevices([In] int flags);
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern object IEKCOutputDeviceMgr.GetASpecifiedDevice([In] [MarshalAs(UnmanagedType.BStr)] string classID);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        extern object IEKCOutputDeviceMgr.GetAnyDevice([In] [MarshalAs(UnmanagedType.IUnknown)] object pBrokerUnk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IEKCOutputDeviceMgr.IsBroker([MarshalAs(UnmanagedType.IUnknown)] [In] object pUnkBroker);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IEKCOutputDeviceMgr.GetDeviceDescString([In] [MarshalAs(UnmanagedType.IUnknown)] object pBrokerUnk);
        /// <summary>
        /// IEKCOutputDeviceMgr2 repeats the IEKCOutputDeviceMgr member set one for one. Keep these
        /// signatures in step with the interface declarations, because an explicit implementation
        /// that matches no interface member won't compile.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IEKCOutputDeviceMgr2.InitObject();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCOutputDeviceMgr2.GetAllBrokeredDevices([MarshalAs(UnmanagedType.IUnknown)] [In] object pBrokerUnk);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCOutputDeviceMgr2.GetDevices([In] int flags);
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern object IEKCOutputDeviceMgr2.GetASpecifiedDevice([In] [MarshalAs(UnmanagedType.BStr)] string classID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        extern object IEKCOutputDeviceMgr2.GetAnyDevice([In] [MarshalAs(UnmanagedType.IUnknown)] object pBrokerUnk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IEKCOutputDeviceMgr2.IsBroker([MarshalAs(UnmanagedType.IUnknown)] [In] object pUnkBroker);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IEKCOutputDeviceMgr2.GetDeviceDescString([In] [MarshalAs(UnmanagedType.IUnknown)] object pBrokerUnk);
        /// <summary>
        /// ResetObject is public, has no DispId and has no explicit counterpart here. C# interface
        /// mapping lets it implement a same-signature member of any listed interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ResetObject();
    }

    /// <summary>
    /// Init is exposed both publicly and through IEKCKioskMgr. The getters exist only as explicit
    /// IEKCKioskMgr members, so callers cast the instance to IEKCKioskMgr to reach them.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("59004CE0-935B-11D1-A00B-00609753E52B")]
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    public class WELBEREXKioskMgrClass : IEKCKioskMgrDisp, WELBEREXKioskMgr, IEKCKioskMgr, IEKCOutputRenditionServiceInit {
        /// <summary>
        /// Init has the same shape as InitObject on the other wrappers but a different name, so
        /// code that treats these wrappers alike must call each one by its own name.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Init();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IEKCKioskMgr.Init();
        /// <summary>
        /// Each getter returns an IUnknown-wrapped object rather than a typed interface. A caller
        /// casts the result to the interface it needs. The cast performs QueryInterface on the
        /// native object and throws InvalidCastException if the object doesn't support that
        /// interface.
        /// </summary>
        extern object IEKCKioskMgr.GetCreativeList {
            [return: MarshalAs(UnmanagedType.IUnknown)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        extern object IEKCKioskMgr.GetProductList {
            [return: MarshalAs(UnmanagedType.IUnknown)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        extern object IEKCKioskMgr.GetInputDeviceManager {
            [return: MarshalAs(UnmanagedType.IUnknown)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        extern object IEKCKioskMgr.GetOutputDeviceManager {
            [return: MarshalAs(UnmanagedType.IUnknown)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        extern object IEKCKioskMgr.GetProductSelection {
            [return: MarshalAs(UnmanagedType.IUnknown)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        extern object IEKCKioskMgr.GetCreativeSelection {
            [return: MarshalAs(UnmanagedType.IUnknown)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// GetProductListDB and GetCreativeListDB are separate properties from GetProductList and
        /// GetCreativeList. Each returns its own IUnknown-wrapped object from the native side.
        /// </summary>
        extern object IEKCKioskMgr.GetProductListDB {
            [return: MarshalAs(UnmanagedType.IUnknown)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        extern object IEKCKioskMgr.GetCreativeListDB {
            [return: MarshalAs(UnmanagedType.IUnknown)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        extern object IEKCKioskMgr.GetCreativeCatManager {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.IUnknown)]
            get;
        }
        extern object IEKCKioskMgr.GetProductCatManager {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.IUnknown)]
            get;
        }
        /// <summary>
        /// Startup is public, has no DispId and has no explicit counterpart here.
        /// IEKCOutputRenditionServiceInit is listed but has no explicit members in this class, so
        /// any of its members must be satisfied by the public Init or Startup through interface
        /// mapping.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Startup();
    }
}
