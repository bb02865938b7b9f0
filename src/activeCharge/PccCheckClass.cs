/*
 * Gives managed code a creatable COM class with no managed bodies. Every member is an extern stub
 * marked InternalCall with runtime code type, so the CLR forwards each call to the COM object
 * named by the class GUID. Values written through the setters live in that COM object, not in this
 * wrapper, so later calls on the same instance can read them back. Methods such as Send, Cancel
 * and Clear act on that object, and the Get methods and Boolean queries read from it. Nothing in
 * the wrapper checks input or the order of calls; those rules belong to the COM side.
 */
namespace activeCharge
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// FCanCreate lets `new PccCheckClass()` create the underlying COM object.
    /// ClassInterfaceType.None means no class interface is generated, so calls go through the
    /// implemented interfaces. ComSourceInterfaces names the outgoing event interface as a string
    /// list ended by a double null. Implementing __PccCheck_Event is what lets managed handlers
    /// attach to those COM events.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), Guid("72E368E0-7E33-4858-8694-D6D189A12C8D"), ComSourceInterfaces("activeCharge.__PccCheck\0\0")]
    public class PccCheckClass : _PccCheck, PccCheck, __PccCheck_Event
    {
        /// <summary>
        /// UnmanagedType.Struct on an object return means the COM method hands back a VARIANT. The
        /// runtime turns it into a boxed managed value, or null for an empty VARIANT, so callers
        /// must cast or test before use.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x6003002b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object DeleteUserFiles();
        /// <summary>
        /// Each property is a SpecialName get_/set_ pair sharing one DispId; here both accessors
        /// use 0x6803002a, and that shared id is what makes them one COM property. The setter
        /// passes the string by reference as an [In, Out] BSTR, so the COM side may overwrite the
        /// caller's variable on return.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x6803002a)]
        public virtual extern void set_CheckReaderCode([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803002a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        public virtual extern string get_CheckReaderCode();
        /// <summary>
        /// Same get/set pattern as above, under DispId 0x68030029. Each further string property
        /// repeats it with its own id, and changing one accessor's id would split the pair.
        /// </summary>
        [DispId(0x68030029), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_CheckType([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030029), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        public virtual extern string get_CheckType();
        [DispId(0x68030028), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_CkAccType([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030028)]
        public virtual extern string get_CkAccType();
        /// <summary>
        /// The reader status is an ordinary read-write BSTR property. Nothing in the wrapper keeps
        /// it in step with the separate reader class in this namespace.
        /// </summary>
        [DispId(0x68030027), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_MICRReaderStatus([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030027), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string get_MICRReaderStatus();
        /// <summary>
        /// CustomerName, CustomerFirstName and CustomerLastName are three independent properties
        /// with three DispIds. Setting one does not update the others on the managed side.
        /// </summary>
        [SpecialName, DispId(0x68030026), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_CustomerName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [SpecialName, DispId(0x68030026), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string get_CustomerName();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030025), SpecialName]
        public virtual extern void set_CustomerFirstName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [SpecialName, DispId(0x68030025), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string get_CustomerFirstName();
        [DispId(0x68030024), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_CustomerLastName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030024), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string get_CustomerLastName();
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030023)]
        public virtual extern void set_CustomerStreet([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030023), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        public virtual extern string get_CustomerStreet();
        [DispId(0x68030022), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        public virtual extern void set_CustomerCity([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030022), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string get_CustomerCity();
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030021)]
        public virtual extern void set_IDType([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030021), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        public virtual extern string get_IDType();
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030020)]
        public virtual extern void set_IDCountry([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030020), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        public virtual extern string get_IDCountry();
        /// <summary>
        /// DispIds jump from 0x6803001f here to 0x6803001b on the next property. Lookups go by id,
        /// not by declaration order, so the gap has no effect on binding.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x6803001f)]
        public virtual extern void set_DLTrackII([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6803001f)]
        public virtual extern string get_DLTrackII();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x6803001b)]
        public virtual extern void set_CashierNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803001b), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string get_CashierNum();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6803001a), SpecialName]
        public virtual extern void set_ManagerNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803001a), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string get_ManagerNum();
        /// <summary>
        /// Same ref BSTR setter pattern. If a caller passes null, it is marshaled as a null BSTR
        /// rather than an empty string.
        /// </summary>
        [SpecialName, DispId(0x68030019), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_MICR([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030019), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string get_MICR();
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030018)]
        public virtual extern void set_ShiftID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [SpecialName, DispId(0x68030018), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string get_ShiftID();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030017), SpecialName]
        public virtual extern void set_LanguageCode([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030017), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        public virtual extern string get_LanguageCode();
        /// <summary>
        /// The COM Boolean return is marshaled into a managed bool. It reports whatever state the
        /// COM object holds at the moment of the call.
        /// </summary>
        [DispId(0x6003002d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool GetApproved();
        [DispId(0x6003002f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool PccSysExists();
        /// <summary>
        /// Both parameters are optional and passed by reference in both directions. If Asynchronous
        /// is omitted it takes default(bool), which is false, and FileType falls back to
        /// FileType.TTYPE_INP through DefaultParameterValue. C# may drop the ref keyword at call
        /// sites of COM-imported methods. Because the parameters are [In, Out], the COM side may
        /// write back into variables the caller passed. The result is a VARIANT boxed as object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x60030031), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object Send([In, Out, Optional] ref bool Asynchronous, [In, Out, DefaultParameterValue(FileType.TTYPE_INP), Optional] ref FileType FileType);
        /// <summary>
        /// Multi is the single Boolean property on the class. Its getter returns the value
        /// directly, while its setter takes a by-ref bool under the same DispId 0x68030016.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030016), SpecialName]
        public virtual extern bool get_Multi();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68030016)]
        public virtual extern void set_Multi([In, Out] ref bool p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030032)]
        public virtual extern bool VerifyAmount();
        /// <summary>
        /// GetErrorDesc and GetErrorCode are separate calls, each returning what the COM object
        /// currently holds. Reading both gives a matching pair only if nothing changes the object
        /// between the two calls.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030033), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string GetErrorDesc();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030034), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string GetUpdateData();
        [DispId(0x60030035), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetErrorCode();
        /// <summary>
        /// Cancel returns a VARIANT like Clear and DeleteUserFiles, so its result needs the same
        /// null and type checks.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x60030036), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object Cancel();
        /// <summary>
        /// This and the following Get methods return a BSTR that the runtime copies into a new
        /// managed string. Later changes on the COM side do not alter a string already returned.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030037)]
        public virtual extern string GetResult();
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030038)]
        public virtual extern string GetRefNumber();
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030039)]
        public virtual extern string GetAuth();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003003a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string GetTI();
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003003b)]
        public virtual extern string GetTroutD();
        /// <summary>
        /// The XML response comes back as a plain string. Any parsing is left to the caller.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003003f)]
        public virtual extern string GetXMLResponse();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030040), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string GetReturnCheckFee();
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030041)]
        public virtual extern string GetReturnCheckNote();
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030042)]
        public virtual extern string GetMerchNum();
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030043)]
        public virtual extern string GetTicket();
        /// <summary>
        /// Clear is the last member and returns a VARIANT. This wrapper does not reset any managed
        /// state, because it holds none.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x60030044), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object Clear();
    }
}
