/*
 * Declares managed views of COM interfaces for categories, category lists, creatives and creative
 * renditions, so .NET code can call an unmanaged component through runtime-callable wrappers
 * without writing any implementation. Interfaces marked InterfaceIsIUnknown are called only
 * through their vtable, so the CLR maps their members to slots in declaration order. The
 * Dual-flagged Disp interfaces can also be reached by late binding through their DispIds. The
 * collection-style interfaces expose a count, an Item(index) accessor that returns an IDispatch
 * object, and an enumerator, while the rendition interfaces fill numbered or named holes with text
 * or with IUnknown image objects. Strings cross the boundary as BSTRs, and loosely typed results
 * cross as VARIANTs.
 */
namespace EvvaRia {
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Vtable-only view of a category object. The CLR does not place a ComImport interface's base
    /// members into the derived interface's vtable, so the slots here begin with InitObject and
    /// must stay in exactly this order. Inserting, removing or reordering any member shifts every
    /// later slot, and calls would then reach the wrong native method.
    /// </summary>
    [ComImport()]
    [Guid("37D89921-317A-11D4-8A3C-00104BA0B711")]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCCreativeCategory3 : IEKCCreativeCategory2 {
        #region Methods
        /// <summary>
        /// Takes the first slot after the three IUnknown methods. Because the interface is not
        /// dispatch-based, the DispIds below are metadata only and play no part in how calls are
        /// bound.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitObject();
        
        /// <summary>
        /// The result is marshaled from a VARIANT, so its runtime type depends on what the native
        /// side stores and callers have to test or cast it. The meaning of the flags bits is
        /// decided entirely by the native implementation.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetItemsInCategory([In] int flags);
        #endregion

        #region Properties
        /// <summary>DISPID: 1610678274 - Name (Read-Only) </summary>
        [DispId(1610678274)]
        string Name {
            // The BSTR returned by the native getter becomes a managed string. A failing HRESULT
            // is thrown as an exception because PreserveSig is not set.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>DISPID: 1610678275 - Id (Read-Only) </summary>
        [DispId(1610678275)]
        string Id {
            // Read-only, so only a getter is declared and the property consumes a single vtable
            // slot. The read-write properties further down take two slots each.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>DISPID: 1610678276 - priority (Read-Only) </summary>
        [DispId(1610678276)]
        int priority {
            // An int maps directly to a 32-bit native value, so no MarshalAs is needed. Vtable
            // binding ignores member names, so only this member's position ties it to the native
            // getter.
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>DISPID: 1610678277 - BMPPath (Read-Only) </summary>
        [DispId(1610678277)]
        string BMPPath {
            // Returned as a BSTR holding whatever path string the native object has. Nothing here
            // checks that the path exists.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>DISPID: 1610678278 - Count (Read-Only) </summary>
        [DispId(1610678278)]
        int Count {
            // Together with Item, this gives indexed access. The range of valid indexes is decided
            // by the native collection.
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Declared as a plain method with no DispId, so in this vtable-only view it is called
        /// purely by position. The element arrives as an IDispatch reference inside a
        /// runtime-callable wrapper, and the caller can cast it to whichever imported interface the
        /// native element supports.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Item([In] int index);

        /// <summary>DISPID: 1610678280 - _NewEnum (Read-Only) </summary>
        [DispId(1610678280)]
        object _NewEnum {
            // Returns the native enumerator's raw IUnknown. Unlike the Disp interfaces, no custom
            // marshaler turns it into an IEnumerator, so the caller must query it for an
            // enumeration interface.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IUnknown)]
            get;
        }

        /// <summary>DISPID: 1610743808 - IdFieldName </summary>
        [DispId(1610743808)]
        string IdFieldName {
            // Read-write property whose getter and setter each take a vtable slot. Adding or
            // removing an accessor shifts the slots of every member after it.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The managed string is passed in as a BSTR for the duration of the call, and [In]
            // means nothing is copied back.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>DISPID: 1610743810 - PriorityFieldName </summary>
        [DispId(1610743810)]
        string PriorityFieldName {
            // Same get/set layout as IdFieldName, occupying the next two slots.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>DISPID: 1610743812 - UserTitle (Read-Only) </summary>
        [DispId(1610743812)]
        string UserTitle {
            // Read-only BSTR getter, so it takes one slot.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>DISPID: 1610809344 - PathRoot </summary>
        [DispId(1610809344)]
        string PathRoot {
            // PathRoot is the last member, so appending new members after it is the only change
            // that leaves the existing slots intact.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        #endregion
    }

    /// <summary>
    /// Dual interface for a category, usable by late binding. DispId 0 is the standard value id,
    /// which matches DefaultMember("Item"), and -4 is the standard new-enumerator id. GetEnumerator
    /// hides IEnumerable's own method so that the EnumeratorToEnumVariantMarshaler can wrap the
    /// native IEnumVARIANT as a managed IEnumerator, which lets foreach walk the collection
    /// directly.
    /// </summary>
    [ComImport()]
    [Guid("523C0905-AD88-11D3-8A3B-00104BA0B711")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [DefaultMember("Item")]
    public interface IEKCCreativeCategoryDisp : System.Collections.IEnumerable {
        #region Methods
        /// <summary>DISPID: 1 - </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void InitObject();
        
        /// <summary>DISPID: 2 - </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetItemsInCategory([In] int flags);

        /// <summary>DISPID: 0 - Gets an item from the collection </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Item([In] int index);
        #endregion

        #region IEnumerable Members
        /// <summary>DISPID: -4 - Returns an enumerator that can iterate through the collection. </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
        #endregion
    }

    /// <summary>
    /// Vtable-only view of a category list. It has InitObject, a flags-driven query returning a
    /// VARIANT, a settable Directory string, Count, and positional Item access, laid out in this
    /// exact slot order.
    /// </summary>
    [ComImport()]
    [Guid("E402B182-021F-11D2-96AB-006097982F33")]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCCreativeCategoryList {
        #region Methods
        /// <summary>
        /// Takes the first slot after the IUnknown methods, because this interface has no base.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitObject();
        
        /// <summary>
        /// Result is a VARIANT whose contents and flag meanings come from the native side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetCategories([In] int flags);
        #endregion

        #region Properties
        /// <summary>DISPID: 1610678274 - Directory </summary>
        [DispId(1610678274)]
        string Directory {
            // Getter and setter occupy consecutive slots after GetCategories.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The directory string is passed in as a BSTR and is not copied back.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>DISPID: 1610678276 - Count (Read-Only) </summary>
        [DispId(1610678276)]
        int Count {
            // Read-only, so it takes a single slot.
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Returns an IDispatch reference that the caller casts to the interface it expects. Any
        /// failing HRESULT surfaces as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Item([In] int index);
        #endregion
    }

    /// <summary>
    /// Extends IEKCCreativeCategoryList but redeclares every base member in the same order before
    /// adding _NewEnum and PathRoot. It has to, because a ComImport interface's vtable is built
    /// only from its own declared members. Dropping the copies would move _NewEnum into the first
    /// slot.
    /// </summary>
    [ComImport()]
    [Guid("37D89925-317A-11D4-8A3C-00104BA0B711")]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCCreativeCategoryList2 : IEKCCreativeCategoryList {
        #region Methods
        /// <summary>
        /// The copied members must match the base interface slot for slot, so any change to
        /// IEKCCreativeCategoryList has to be mirrored here in the same position.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitObject();
        
        /// <summary>
        /// Same VARIANT-returning query as the base, in the same slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetCategories([In] int flags);
        #endregion

        #region Properties
        /// <summary>DISPID: 1610678274 - Directory </summary>
        [DispId(1610678274)]
        string Directory {
            // Same two-slot layout as the base Directory property.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // Setter slot, which follows the getter exactly as in the base interface.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>DISPID: 1610678276 - Count (Read-Only) </summary>
        [DispId(1610678276)]
        int Count {
            // Read-only count slot, unchanged from the base.
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Last of the copied base members, after which the members new to this interface begin.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Item([In] int index);

        /// <summary>DISPID: 1610678278 - _NewEnum (Read-Only) </summary>
        [DispId(1610678278)]
        object _NewEnum {
            // First member new to this interface. It returns the enumerator's raw IUnknown with no
            // conversion, so the caller has to query it for an enumeration interface.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IUnknown)]
            get;
        }

        /// <summary>DISPID: 1610743808 - PathRoot </summary>
        [DispId(1610743808)]
        string PathRoot {
            // Settable root path, appended after _NewEnum so the earlier slots stay where they
            // were.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The path goes in as a BSTR, and [In] means nothing is copied back.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        #endregion
    }

    /// <summary>
    /// Dual, late-bindable view of the category list. Item is the value member under DispId 0, and
    /// the enumerator under DispId -4 is converted from IEnumVARIANT to IEnumerator by the custom
    /// marshaler, so the list can be used directly with foreach.
    /// </summary>
    [ComImport()]
    [Guid("7073CB4C-C9FB-11D3-BF90-0004AC962330")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [DefaultMember("Item")]
    public interface IEKCCreativeCategoryListDisp : System.Collections.IEnumerable {
        #region Methods
        /// <summary>DISPID: 1 - </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void InitObject();
        
        /// <summary>DISPID: 2 - </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetCategories([In] int flags);

        /// <summary>DISPID: 0 - Gets an item from the collection </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Item([In] int index);
        #endregion

        #region IEnumerable Members
        /// <summary>DISPID: -4 - Returns an enumerator that can iterate through the collection. </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
        #endregion
    }

    /// <summary>
    /// Dual interface with three members reachable by DispIds 1 to 3. CreateRendition hands back a
    /// bare IUnknown, so the caller must cast it to an imported interface, which triggers a
    /// QueryInterface. The two hole lists come back as VARIANTs whose shape is defined by the
    /// native side.
    /// </summary>
    [ComImport()]
    [Guid("FFCACC32-C9FB-11D3-BF90-0004AC962330")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IEKCCreativeDisp {
        #region Methods
        /// <summary>DISPID: 1 - </summary>
        /// <returns>MarshalAs(UnmanagedType.IUnknown)</returns>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object CreateRendition();

        /// <summary>DISPID: 2 - </summary>
        /// <returns>MarshalAs(UnmanagedType.Struct)</returns>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetAllImageHoles();

        /// <summary>DISPID: 3 - </summary>
        /// <returns>MarshalAs(UnmanagedType.Struct)</returns>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetAllTextHoles();
        #endregion
    }

    /// <summary>
    /// Vtable-only interface whose regions interleave: InternalID, then the four hole setters, then
    /// the remaining read-only properties. Region markers have no effect on layout, and declaration
    /// order alone assigns the slots, so regrouping members for tidiness would break every call
    /// after the first moved one.
    /// </summary>
    [ComImport()]
    [Guid("2001EEE1-06CF-11D2-96AC-006097982F33")]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCCreativeRendition {
        #region Properties
        /// <summary>DISPID: 1610678272 - InternalID (Read-Only) </summary>
        [DispId(1610678272)]
        string InternalID {
            // First slot after IUnknown. It returns the identifier as a BSTR.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        #endregion

        #region Methods
        /// <summary>
        /// The image object is passed as an IUnknown, and the hole is chosen by a numeric id that
        /// only the native object defines. Any failing HRESULT is thrown as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetImageInHoleById([In()][MarshalAs(UnmanagedType.IUnknown)] object pUnk, [In()] int dwImageHoleId);

        /// <summary>
        /// Text counterpart of SetImageInHoleById: the string goes in as a BSTR and the hole is
        /// picked by numeric id.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetTextInHoleById([In()][MarshalAs(UnmanagedType.BStr)] string Text, [In()] int dwTextHoleId);

        /// <summary>
        /// Same operation as SetImageInHoleById, but the hole is chosen by a BSTR name instead of
        /// an id.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetImageInHoleByName([In()][MarshalAs(UnmanagedType.IUnknown)] object pUnk, [In()][MarshalAs(UnmanagedType.BStr)] string HoleName);

        /// <summary>
        /// Sets text in a hole chosen by name. Note the argument order: text first, hole name
        /// second.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetTextInHoleByName([In()][MarshalAs(UnmanagedType.BStr)] string Text, [In()][MarshalAs(UnmanagedType.BStr)] string HoleName);
        #endregion

        #region Properties
        /// <summary>DISPID: 1610678277 - Name (Read-Only) </summary>
        [DispId(1610678277)]
        string Name {
            // Read-only properties resume here and take one slot each.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>DISPID: 1610678278 - Id (Read-Only) </summary>
        [DispId(1610678278)]
        string Id {
            // Identifier string returned as a BSTR.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>DISPID: 1610678279 - priority (Read-Only) </summary>
        [DispId(1610678279)]
        int priority {
            // Plain 32-bit value, so it needs no marshaling attribute.
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>DISPID: 1610678280 - BMPPath (Read-Only) </summary>
        [DispId(1610678280)]
        string BMPPath {
            // Path string returned as a BSTR.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>DISPID: 1610678281 - Type (Read-Only) </summary>
        [DispId(1610678281)]
        string Type {
            // Type string returned as a BSTR.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>DISPID: 1610678282 - NumImageHoles (Read-Only) </summary>
        [DispId(1610678282)]
        int NumImageHoles {
            // Number of image holes, as reported by the native object.
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>DISPID: 1610678283 - NumTextHoles (Read-Only) </summary>
        [DispId(1610678283)]
        int NumTextHoles {
            // Number of text holes. It is the last slot, so new members belong after it.
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        #endregion
    }

    /// <summary>
    /// Dual interface extending IImxTransformDisp. The base members come first and are redeclared
    /// with new and their base DispIds, so the vtable begins with them in the order the base
    /// defines. The rendition's own members follow, reusing DispIds 1 to 4 for the hole setters.
    /// The SpecialName get_ methods are indexed property getters that take an index, and the
    /// color-effect members apply, test or remove an effect identified by a label.
    /// </summary>
    [ComImport()]
    [Guid("9913B5DC-C373-11D3-BF90-0004AC962330")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IEKCCreativeRenditionDisp : IImxTransformDisp {
        #region Methods
        /// <summary>DISPID: 0 - </summary>
        /// <returns>MarshalAs(UnmanagedType.BStr)</returns>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.BStr)]
        new string ControlName();
        
        /// <summary>DISPID: 1012 - </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1012)]
        new bool StatusOK();
        
        /// <summary>DISPID: 1014 - </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1014)]
        new void DumpGraph([In()][MarshalAs(UnmanagedType.BStr)] string FileName);
        
        /// <summary>DISPID: 1016 - </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1016)]
        new void SetCaching([In()] int OutIdx, [In()] bool CachingEnabled);
        
        /// <summary>DISPID: 1017 - </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1017)]
        new bool GetCaching([In()] int OutIdx);
        
        /// <summary>DISPID: 1018 - </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1018)]
        new ImxColorSpace GetColorSpace([In()] int OutIdx);
        
        /// <summary>DISPID: 1019 - </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1019)]
        new ImxSpatialUnit GetUnit([In()] int OutIdx);
        
        /// <summary>DISPID: 1020 - </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1020)]
        new double GetWidth([In()] int OutIdx);
        
        /// <summary>DISPID: 1021 - </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1021)]
        new double GetHeight([In()] int OutIdx);
        
        /// <summary>DISPID: 1022 - </summary>
        [DispId(1022)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        new int GetNumResolutions([In()] int OutIdx);
        
        /// <summary>DISPID: 1023 - </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1023)]
        new int GetHorzResolution([In()] int OutIdx, [In()] int ResIdx);
        
        /// <summary>DISPID: 1024 - </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1024)]
        new int GetVertResolution([In()] int OutIdx, [In()] int ResIdx);
        
        /// <summary>DISPID: 1 - </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void SetImageInHoleById([In()][MarshalAs(UnmanagedType.IUnknown)] object pUnk, [In()] int dwImageHoleId);
        
        /// <summary>DISPID: 2 - </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void SetTextInHoleById([In()][MarshalAs(UnmanagedType.BStr)] string Text, [In()] int dwTextHoleId);
        
        /// <summary>DISPID: 3 - </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        void SetImageInHoleByName([In()][MarshalAs(UnmanagedType.IUnknown)] object pUnk, [In()][MarshalAs(UnmanagedType.BStr)] string HoleName);
        
        /// <summary>DISPID: 4 - </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void SetTextInHoleByName([In()][MarshalAs(UnmanagedType.BStr)] string Text, [In()][MarshalAs(UnmanagedType.BStr)] string HoleName);
        
        /// <summary>DISPID: 17 - </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        void SetInputCrop([In()] double newX, [In()] double newY, [In()] double newW, [In()] double newH);
        
        /// <summary>DISPID: 18 - </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(18)]
        void ResetCrop();
        
        /// <summary>DISPID: 20 - </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(20)]
        double get_CompositionHeight([In()] int index);
        
        /// <summary>DISPID: 21 - </summary>
        /// <returns>MarshalAs(UnmanagedType.IUnknown)</returns>
        [DispId(21)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        new object getActiveView([In()] int nResWidth, [In()] int nResHeight);
        
        /// <summary>DISPID: 22 - </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        void ApplyColorEffect([In()][MarshalAs(UnmanagedType.BStr)] string profile, [MarshalAs(UnmanagedType.BStr)][In()] string Label);
        
        /// <summary>DISPID: 23 - </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(23)]
        void RemoveCurrentColorEffect();
        
        /// <summary>DISPID: 24 - </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(24)]
        bool HasColorEffect([In()][MarshalAs(UnmanagedType.BStr)] string Label);
        
        /// <summary>DISPID: 26 - </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(26)]
        double get_XLocation([In()] int index);
        
        /// <summary>DISPID: 27 - </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(27)]
        double get_YLocation([In()] int index);
        #endregion
    }
}
