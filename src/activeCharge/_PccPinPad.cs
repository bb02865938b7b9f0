/*
 * Declares a COM-imported interface through which managed code drives a PIN pad object. Paired
 * get_/set_ methods expose properties for port settings, receive-state flags, timing values and
 * MAC data. The remaining methods open, initialize, clear and close the port, exchange and parse
 * data, request a PIN, compute a MAC, load a key and manage timers. The interface has no bodies,
 * so every call is forwarded by the runtime to the underlying COM object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    /// <summary>
    /// The Guid is the interface identifier used when the runtime queries the COM object, so a cast
    /// to this interface fails if it does not match. No InterfaceType attribute is given, so the
    /// runtime treats the interface as dual. Members must therefore keep this declaration order to
    /// line up with the COM vtable slots.
    /// </summary>
    [TypeLibType((short)4304)]
    [Guid("3541F6DA-1949-420F-92D4-309640F11BD8")]
    [ComImport]
    public interface _PccPinPad
    {
        /// <summary>
        /// A getter and setter that share one DispId, here 1745027104, form a single COM property;
        /// strings cross as BSTRs.
        /// </summary>
        [DispId(1745027104)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_MACData();

        /// <summary>
        /// The new value is passed by reference, so callers must pass a variable rather than a
        /// literal, and the object may write back to it.
        /// </summary>
        [DispId(1745027104)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_MACData([In][Out][MarshalAs(UnmanagedType.BStr)] ref string value);

        /// <summary>
        /// The setters for these four boolean receive-state properties appear further down under
        /// the same DispIds.
        /// </summary>
        [DispId(1745027103)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool get_DataWaiting();

        [DispId(1745027102)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool get_ReceivingData();

        [DispId(1745027101)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool get_AllDataReceived();

        [DispId(1745027100)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool get_LastChar();

        [DispId(1745027103)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_DataWaiting([In][Out] ref bool value);

        [DispId(1745027102)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_ReceivingData([In][Out] ref bool value);

        [DispId(1745027101)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_AllDataReceived([In][Out] ref bool value);

        [DispId(1745027100)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_LastChar([In][Out] ref bool value);

        /// <summary>
        /// StartTime and TimeOut setters sit apart from their getters; declaration position, not
        /// DispId pairing, fixes each vtable slot, so none may be moved.
        /// </summary>
        [DispId(1745027093)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_StartTime([In][Out] ref int value);

        [DispId(1745027092)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_TimeOut([In][Out] ref int value);

        [DispId(1745027090)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Baud();

        /// <summary>
        /// Device uses the PinPadDevice type rather than a string, and set_Device passes it by
        /// reference.
        /// </summary>
        [DispId(1745027089)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        PinPadDevice get_Device();

        [DispId(1745027090)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_Baud([In][Out][MarshalAs(UnmanagedType.BStr)] ref string value);

        [DispId(1745027089)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_Device([In][Out] ref PinPadDevice value);

        [DispId(1745027093)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_StartTime();

        [DispId(1745027092)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_TimeOut();

        [DispId(1610809383)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ReceiveData();

        /// <summary>
        /// PopulateForm returns nothing directly; its outcome comes back through the by-reference
        /// Result flag. SwipedFlag is optional with a default of true, so a caller that omits it
        /// passes true.
        /// </summary>
        [DispId(1610809384)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PopulateForm([In][Out] ref bool Result, [In][Out][Optional][DefaultParameterValue(true)] ref bool SwipedFlag);

        [DispId(1610809386)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ClearData();

        /// <summary>
        /// InString is [In] only, unlike most string parameters here, so the callee cannot hand a
        /// changed string back.
        /// </summary>
        [DispId(1610809387)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ParseData([In][MarshalAs(UnmanagedType.BStr)] string InString);

        [DispId(1610809388)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Cancel();

        [DispId(1610809389)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool OpenPort();

        [DispId(1610809390)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ClosePort();

        [DispId(1610809391)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Initialize();

        [DispId(1610809392)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool AtallaComm([In][Out][MarshalAs(UnmanagedType.BStr)] ref string strMessage);

        /// <summary>
        /// strResponse is by reference so the object can fill it. The timeout is a float passed by
        /// reference, and strMatch is optional.
        /// </summary>
        [DispId(1610809394)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool AtallaIO(
            [In][Out][MarshalAs(UnmanagedType.BStr)] ref string strMessage,
            [In][Out][MarshalAs(UnmanagedType.BStr)] ref string strResponse,
            [In][Out] ref float sngTimeOut,
            [In][Out][Optional][MarshalAs(UnmanagedType.BStr)] ref string strMatch);

        /// <summary>
        /// Returns a new BSTR as a managed string while also taking the source by reference.
        /// </summary>
        [DispId(1610809395)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string AtallaAsciiString([In][Out][MarshalAs(UnmanagedType.BStr)] ref string strSource);

        [DispId(1610809397)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Send();

        /// <summary>
        /// MACState is passed by reference, so the object can both read and update the caller's
        /// value.
        /// </summary>
        [DispId(1610809398)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool MAC([In][Out] ref MACState msMACState);

        [DispId(1610809399)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool GetPin();

        [DispId(1610809402)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ClearPort();

        [DispId(1610809403)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void LoadKey([In][Out][MarshalAs(UnmanagedType.BStr)] ref string WKey);

        [DispId(1610809405)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool StartMSR();

        [DispId(1610809408)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Save();

        [DispId(1610809409)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CreatePinPadFile();

        [DispId(1610809410)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PrintData([In][Out][MarshalAs(UnmanagedType.BStr)] ref string DataString);

        /// <summary>
        /// UnmanagedType.Struct marshals the result as a VARIANT, which arrives as object; callers
        /// must check its runtime type before use.
        /// </summary>
        [DispId(1610809413)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ResetTimer();

        [DispId(1610809414)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object DisableInitTimer();

        /// <summary>
        /// Enable is a by-reference bool, so a variable must be passed.
        /// </summary>
        [DispId(1610809416)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object EnableCancelTimer([In][Out] ref bool Enable);
    }
}
