/*
 * Declares three COM interfaces so that managed code can call existing COM objects through
 * runtime-callable wrappers; none of the members has a managed body. The first interface exposes
 * configuration values as paired get_/set_ accessor methods, several Show methods, Load and Save,
 * a validity check and five methods that return VARIANT results. The second and third interfaces
 * have narrower Load, Save and Show surfaces. Each accessor pair shares one dispatch id, and
 * strings cross the boundary as BSTR. Warning 1591 (missing XML documentation) is turned off for
 * these public members and turned back on at the end.
 */
#pragma warning disable 1591

namespace activeCharge
{
    /// <summary>
    /// ComImport marks the interface as defined by an existing COM type, and the Guid is the IID
    /// the runtime passes to QueryInterface when a wrapper is cast to this interface, so a changed
    /// Guid makes that cast fail with InvalidCastException. There is no InterfaceTypeAttribute, so
    /// the runtime treats the interface as dual and binds calls by vtable slot in declaration
    /// order. Moving, inserting or removing any member below shifts every later slot, and calls
    /// then reach the wrong COM method. The TypeLibType value is stored as-is in metadata as the
    /// interface's type-library flags.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("9FE82C49-1FCE-49DA-89BA-B94ED3FBD5AC")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    public interface _pccCitiSetup
    {
        
        /// <summary>
        /// No C# property is declared, so SpecialName and the get_/set_ names do not make one;
        /// callers invoke set_SettleTCP(ref value) and get_SettleTCP() directly. The setter and
        /// getter share dispatch id 1745027105, and a late-bound caller tells them apart by invoke
        /// kind (property put versus property get). With In and Out on a ref parameter, the value
        /// is copied in and whatever the COM side leaves in it is copied back. In COM interop a
        /// bool marshals as VARIANT_BOOL by default.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027105)]
        void set_SettleTCP([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] ref bool p0);
        
        /// <summary>
        /// The setter comes before the getter in every accessor pair here, and that order is part
        /// of the vtable layout, so it must be kept when pairs are edited.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027105)]
        bool get_SettleTCP();
        
        /// <summary>
        /// The string is marshaled as a BSTR in both directions, so after set_SettlePrimaryURL(ref
        /// url) the caller's url variable holds whatever string the COM side left in the parameter,
        /// which may not be the one passed in.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027104)]
        void set_SettlePrimaryURL([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// The returned BSTR is copied into a new managed string, and the marshaler then frees the
        /// native copy, so the caller owns only the managed string.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027104)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_SettlePrimaryURL();
        
        /// <summary>
        /// The port travels as a string, not a number. A caller with port 443 passes "443", and any
        /// parsing or range check has to happen in calling code or in the COM object, because none
        /// is visible in this declaration.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027103)]
        void set_SettlePrimaryPort([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Returns the port as a BSTR-backed string. A caller needing a number must parse it and
        /// handle text that does not parse.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027103)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_SettlePrimaryPort();
        
        /// <summary>
        /// Same BSTR in/out pattern as the primary URL setter, under its own dispatch id,
        /// 1745027102.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027102)]
        void set_SettleLeaseURL([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Getter paired with the setter above through the shared dispatch id 1745027102.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027102)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_SettleLeaseURL();
        
        /// <summary>
        /// Another string-typed port. The same conversion rule applies: the caller turns a number
        /// into text before the call.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027101)]
        void set_SettleLeasePort([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Returns the lease port as a string; converting it to a number is left to the caller.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027101)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_SettleLeasePort();
        
        /// <summary>
        /// The block size limit is declared as a BSTR string, not an integer, so a value such as
        /// 4096 is passed as "4096".
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027100)]
        void set_SettleMaxBlockSize([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Returns the block size limit as text; callers convert it themselves and must cope with
        /// text that is not a number.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027100)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_SettleMaxBlockSize();
        
        /// <summary>
        /// The block count limit is also string-typed and uses the by-reference BSTR pattern, so
        /// the caller's variable can change after the call.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027099)]
        void set_SettleMaxBlockCount([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Returns the block count limit as a string under dispatch id 1745027099, the same id as
        /// its setter.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027099)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_SettleMaxBlockCount();

        /// <summary>
        /// Starts a second group of URL and port accessors with the same shape as the Settle group.
        /// Only the dispatch ids and the vtable position tell the two groups apart.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027098)]
        void set_AuthPrimaryURL([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Getter for the URL set above; the string is copied out of the returned BSTR.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027098)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_AuthPrimaryURL();
        
        /// <summary>
        /// String-typed port for this group, passed in and out by reference as a BSTR.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027097)]
        void set_AuthPrimaryPort([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Returns this group's port as text.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027097)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_AuthPrimaryPort();
        
        /// <summary>
        /// A string setting passed by reference; its accepted values are not shown here, so callers
        /// pass whatever text the COM object expects.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027095)]
        void set_SettleConnect([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Getter sharing dispatch id 1745027095 with the setter above.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027095)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_SettleConnect();
        
        /// <summary>
        /// String setting with the same in/out BSTR marshaling as the other setters.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027094)]
        void set_SettleDialBackUp([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Getter sharing dispatch id 1745027094 with the setter above. It is the last accessor
        /// pair before the methods that take no property semantics.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.InteropServices.DispIdAttribute(1745027094)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_SettleDialBackUp();

        /// <summary>
        /// Modal is a short passed by reference and marked Optional for COM. The runtime passes a
        /// pointer, so any value the COM side writes lands back in the caller's variable. The bool
        /// result is returned unchanged from the COM call. These methods have no SpecialName and
        /// use their own dispatch id range.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809429)]
        bool Show([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] ref short Modal);
        
        /// <summary>
        /// Same signature shape as Show: an optional by-reference short in and a bool result, under
        /// the next dispatch id.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809430)]
        bool ShowDebit([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] ref short Modal);
        
        /// <summary>
        /// Same optional by-reference Modal pattern, placed directly after ShowDebit in the vtable
        /// order.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809431)]
        bool ShowAdvanced([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] ref short Modal);
        
        /// <summary>
        /// Takes no arguments and returns the COM method's bool. Save sits before Load here, while
        /// the second interface declares Load first; each interface has its own vtable, so the
        /// order only has to match within an interface.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809432)]
        bool Save();
        
        /// <summary>
        /// Returns the bool produced by the COM Load method; nothing here states what a false
        /// result means.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809433)]
        bool Load();
        
        /// <summary>
        /// A parameterless bool query. Its result is whatever the COM object reports at the time of
        /// the call.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809434)]
        bool IsExtendedInfoValid();
        
        /// <summary>
        /// Declared after IsExtendedInfoValid although it is a Show-style method, because vtable
        /// order follows declaration order and not grouping by name.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809439)]
        bool ShowEBT([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] ref short Modal);
        
        /// <summary>
        /// UnmanagedType.Struct on an object return means the COM method returns a VARIANT. The
        /// runtime turns it into a boxed managed value, a wrapper object or null for an empty
        /// VARIANT, so callers must check the runtime type before using the result.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809440)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        object CreateVisaExtFile();
        
        /// <summary>
        /// Same VARIANT-to-object return marshaling as CreateVisaExtFile, with the next dispatch
        /// id.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809441)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        object CreateVisaAdvanceFile();
        
        /// <summary>
        /// Returns a VARIANT converted to object; the caller has to inspect the result, because the
        /// declaration fixes no type.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809442)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        object CreateVisaIPNExtFile();
        
        /// <summary>
        /// Another parameterless method returning a VARIANT as object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809443)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        object CreateVisaEBTExtFile();
        
        /// <summary>
        /// The last slot of this interface's vtable. Any new member must be declared after it, and
        /// only if the COM type really has a matching slot there.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809444)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        object CreateVisaDebitExtFile();
    }

    /// <summary>
    /// A second imported interface with its own IID and the same type-library flags value. Its four
    /// members use a dispatch id range separate from the first interface's.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("8411C404-5083-456D-8DFA-9D305EEE664E")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    public interface _pccMOCASetup
    {
        
        /// <summary>
        /// Load comes first in this interface's vtable. The dispatch id differs from the first
        /// interface's Load, so same-named methods are not interchangeable across interfaces.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809354)]
        bool Load();
        
        /// <summary>
        /// Returns the bool from the COM Save method in the second vtable slot.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809355)]
        bool Save();
        
        /// <summary>
        /// Both arguments are optional by-reference COM parameters. blnWizard carries
        /// DefaultParameterValue(false), so a caller that omits it gets false. Modal has no
        /// declared default, so an omitted Modal gets the default for short, which is 0. Because
        /// both are ref, the COM side can write back to either variable.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809356)]
        bool Show([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] ref short Modal, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.DefaultParameterValueAttribute(false)] ref bool blnWizard);

        /// <summary>
        /// Same Modal-only signature as ShowAdvanced in the first interface, but under this
        /// interface's dispatch id and in its own vtable.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809357)]
        bool ShowAdvanced([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] ref short Modal);
    }
    
    /// <summary>
    /// A third imported interface with a distinct IID and only two members. Casting a wrapper to it
    /// queries for this IID alone, so a COM object must implement this interface for the cast to
    /// succeed.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("0C3C88CA-2ECA-4DF5-BAAE-76CEFBC3D360")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    public interface _pccPrintOptions
    {

        /// <summary>
        /// Load occupies the first slot here, under dispatch id 1610809345, which is distinct from
        /// the other two interfaces' Load ids.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809345)]
        bool Load();
        
        /// <summary>
        /// Save is the second and last slot. Adding members later would require matching slots on
        /// the COM side, or calls would fail or reach the wrong method.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809346)]
        bool Save();
    }
}

#pragma warning restore 1591
