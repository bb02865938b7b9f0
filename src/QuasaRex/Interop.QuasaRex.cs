/*
 * Declares the managed side of a COM component: a creatable class whose members are all extern
 * calls forwarded by the runtime to the native object, a dispatch event interface with a matching
 * delegate for progress callbacks, and two integer enumerations. Managed code creates the object
 * through KPDWriterClass and calls its members, while the native side raises Progress through the
 * event interface, which the runtime delivers to handlers of the delegate type. No state is kept
 * in managed code; all state lives in the COM object. Every GUID, DispId, parameter order and enum
 * value here must agree with the registered component, or calls fail or bind to the wrong member.
 */
namespace QuasaRex
{
    using System.Runtime.InteropServices;
    using System;
    
    
    /// <summary>
    /// Hidden from COM so it stays a managed-only handler type; its parameters mirror Progress
    /// exactly, including the BStr marshaling of msg, so a handler can receive the values the event
    /// carries.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IKPDWriterEvents_ProgressEventHandler(EK_DVD_PROGRESS_EVENT_TAG progEvt, [MarshalAs(UnmanagedType.BStr)] string msg, int Percent);
    
    /// <summary>
    /// The Guid is the interface identifier the component uses for its outgoing events.
    /// InterfaceIsIDispatch means callbacks arrive through IDispatch::Invoke and are matched by
    /// DispId, not by vtable slot.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("C2229F60-8B2D-4D75-A5B3-B4E0897CECA0")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _IKPDWriterEvents
    {
        
        /// <summary>
        /// DispId 1 is how the native sender names this callback; changing it stops Progress from
        /// being delivered even though the signature still compiles.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void Progress(EK_DVD_PROGRESS_EVENT_TAG progEvt, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string msg, int Percent);
    }
    
    /// <summary>
    /// ComImport with this Guid makes new KPDWriterClass() create the registered COM object instead
    /// of a managed one. ClassInterfaceType.None suppresses an automatic class interface, so
    /// callers reach the object only through the interfaces listed. The ComSourceInterfaces string
    /// is resolved by its full name, so renaming the namespace or _IKPDWriterEvents without
    /// updating it breaks event hookup.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("AF261078-4FE7-4FF2-8C3E-579B8FF9BBE5")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("QuasaRex._IKPDWriterEvents")]
    public class KPDWriterClass : IKPDWriter, KPDWriter, _IKPDWriterEvents_Event
    {
        
        /// <summary>
        /// The get_ and set_ pair share DispId 8, so they are the read and write accessors of one
        /// COM property; the ref struct acts as the property's argument and is marshaled in and
        /// back out, so the native side may update it. The int result is the property value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        public virtual extern int get_KPDVD_InfoDvd([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("QuasaRex.KPDVD_INFODVD_DATA")] ref KPDVD_INFODVD_DATA pInfoCd);
        
        /// <summary>
        /// Same DispId as the getter; the trailing pVal is the value written, and because it comes
        /// last it follows the native put accessor's argument order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        public virtual extern void set_KPDVD_InfoDvd([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("QuasaRex.KPDVD_INFODVD_DATA")] ref KPDVD_INFODVD_DATA pInfoCd, [System.Runtime.InteropServices.InAttribute()] int pVal);
        
        /// <summary>
        /// DispId 9 is shared with set_KPDVD_Volume_Info, the same get/put pattern as the pair
        /// above, carrying an EK_DVD_VOLUME_INFO struct both ways.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        public virtual extern int get_KPDVD_Volume_Info([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("QuasaRex.EK_DVD_VOLUME_INFO")] ref EK_DVD_VOLUME_INFO pVol_Info);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        public virtual extern void set_KPDVD_Volume_Info([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("QuasaRex.EK_DVD_VOLUME_INFO")] ref EK_DVD_VOLUME_INFO pVol_Info, [System.Runtime.InteropServices.InAttribute()] int pVal);
        
        /// <summary>
        /// DispId 10 pairs this with set_KPDVD_WriteOptions; EK_DVD_WRITE_OPTIONS is passed by ref,
        /// so edits made by the native side are visible to the caller after the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        public virtual extern System.Int32 get_KPDVD_WriteOptions([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("QuasaRex.EK_DVD_WRITE_OPTIONS")] ref EK_DVD_WRITE_OPTIONS pWriteOptions);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        public virtual extern void set_KPDVD_WriteOptions([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("QuasaRex.EK_DVD_WRITE_OPTIONS")] ref EK_DVD_WRITE_OPTIONS pWriteOptions, [System.Runtime.InteropServices.InAttribute()] int pVal);
        
        /// <summary>
        /// Results come back through out parameters rather than return values. Because these
        /// methods do not use PreserveSig, a failing HRESULT from the native call is raised as an
        /// exception instead of being returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        public virtual extern void GetNumMenuThemes(out System.Int32 pVal);
        
        /// <summary>
        /// The out count comes first and the BStr input second, matching the native argument order;
        /// swapping them changes what the component receives.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        public virtual extern void GetMenuThemeIndex(out System.Int32 pVal, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string val);
        
        /// <summary>
        /// Takes an index, while SetMenuThemeName takes a name; both are separate dispatch members,
        /// 14 and 15.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        public virtual extern void SetMenuThemeIndex([System.Runtime.InteropServices.InAttribute()] System.Int32 newVal);
        
        /// <summary>
        /// The string crosses as a BSTR, so a null managed string reaches the native side as a null
        /// BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        public virtual extern void SetMenuThemeName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string newVal);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        public virtual extern void GetNumSSThemes(out System.Int32 pVal);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        public virtual extern void GetSSThemeIndex(out System.Int32 pVal, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string val);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        public virtual extern void SetSSThemeIndex([System.Runtime.InteropServices.InAttribute()] System.Int32 pVal);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        public virtual extern void SetSSThemeName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string val);
        
        /// <summary>
        /// Both arguments marshal as VARIANT; a managed array passed here travels as a SAFEARRAY
        /// wrapped in that VARIANT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        public virtual extern void SetFileList([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object srcList, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object dstList);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        public virtual extern void SetSSIncludeVideo([System.Runtime.InteropServices.InAttribute()] System.Int32 newVal);
        
        /// <summary>
        /// The result is an out VARIANT, so the caller receives it as object and must cast it to
        /// the element type the component actually returns. extFilter is sent as a BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        public virtual extern void GenerateImageList([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object listOfBstr, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string extFilter);
        
        /// <summary>
        /// Parameterless drive commands with their own DispIds 23 through 26; success or failure
        /// shows only through an exception raised from a failing HRESULT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        public virtual extern void Eject();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        public virtual extern void CloseDrawer();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(25)]
        public virtual extern void LockDrawer();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(26)]
        public virtual extern void UnLockDrawer();
        
        /// <summary>
        /// DispId 29; like every member here it has no managed body, and the runtime forwards it to
        /// the COM object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(29)]
        public virtual extern void InitControl();
        
        /// <summary>
        /// The index is an Int32 passed to the component as is; nothing in managed code checks its
        /// range.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(31)]
        public virtual extern void Attach([System.Runtime.InteropServices.InAttribute()] System.Int32 index);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(32)]
        public virtual extern void GetCurrentMedia([System.Runtime.InteropServices.ComAliasNameAttribute("QuasaRex.EK_DVD_MEDIA_TYPE")] ref EK_DVD_MEDIA_TYPE mediaType);
        
        /// <summary>
        /// msg is a ref BSTR, so the native side receives the caller's string and may replace it
        /// with a new one visible after return. prodtype crosses as the integer value of the enum.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(33)]
        public virtual extern void ProcessDvdContent([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string msg, [System.Runtime.InteropServices.ComAliasNameAttribute("QuasaRex.EK_DVD_PRODUCT_TYPE")] EK_DVD_PRODUCT_TYPE prodtype, int copies);
        
        /// <summary>
        /// Cancel, Detach, MakeCopy and CopiesDone take no arguments; all their effects happen
        /// inside the COM object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(34)]
        public virtual extern void Cancel();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(35)]
        public virtual extern void Detach();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(38)]
        public virtual extern void MakeCopy();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(39)]
        public virtual extern void CopiesDone();
        
        /// <summary>
        /// listType and Limit are plain values; srcList marshals as a VARIANT like the lists in
        /// SetFileList.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(41)]
        public virtual extern void SetSSFileList([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("QuasaRex.EK_DVD_SS_LIST_TYPE")] EK_DVD_SS_LIST_TYPE listType, int Limit, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object srcList);
        
        /// <summary>
        /// All five arguments are in/out VARIANTs, so the caller passes five object variables and
        /// reads each back after the call, when the component may have replaced them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(42)]
        public virtual extern void GetDVDWriterList([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object IndexList, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object descriptionList, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object DriveLetterList, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object FirmwareList, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object AvailableList);
        
        /// <summary>
        /// DispId 43, the highest here; the numbering has gaps, so a new member needs an identifier
        /// the component actually defines rather than the next free number.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(43)]
        public virtual extern void ResetControl();
    }
    
    /// <summary>
    /// The explicit values are the integers exchanged with the component, so members may be renamed
    /// but must not be renumbered or reordered.
    /// </summary>
    public enum __MIDL___MIDL_itf_TorviBex_0000_0003
    {
        
        /// <summary>
        /// Zero is also the default(...) value of this enum, so an unset field of this type reads
        /// as EK_DVD_KPDVD.
        /// </summary>
        EK_DVD_KPDVD = 0,

        EK_DVD_BLANK = 1,

        EK_DVD_NO_MEDIA = 2,

        EK_DVD_NONE = 3,

        EK_DVD_CD = 4,

        EK_DVD_WRITTEN = 5,

        EK_DVD_ARCHIVEDVD = 6,
    }
    
    /// <summary>
    /// Integer constants exchanged with the native side; each value is fixed explicitly, so
    /// inserting a member between others cannot shift them.
    /// </summary>
    public enum __MIDL___MIDL_itf_TorviBex_0000_0004
    {
        
        /// <summary>
        /// Zero is the default(...) value, so an unset field of this type reads as EK_DVD_SS_NONE.
        /// </summary>
        EK_DVD_SS_NONE = 0,

        EK_DVD_SS_ALL = 1,

        EK_DVD_SS_FIRST_N = 2,

        EK_DVD_SS_CUSTOM = 3,
    }
}
