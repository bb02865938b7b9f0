/*
 * Declares a COM-imported modem component, created from the class GUID, whose extern members
 * forward to the COM object. It configures the modem through Show, Save and Load, baud and port
 * accessors, and an EncLogFile property. InitModem, GetOK, Cancel and PccTest drive the device,
 * and the TAPIGet... methods list modems by count, index and name. ComSourceInterfaces names the
 * outgoing event interface, so .NET handlers can subscribe through __PccModem_Event.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    /// <summary>
    /// FCanCreate marks the coclass as creatable, and the ComSourceInterfaces string is a
    /// double-NUL-terminated list of source interface names.
    /// </summary>
    [ComImport]
    [Guid("33A3DA57-A0DF-4EC5-B391-1D096107568B")]
    [ComSourceInterfaces("activeCharge.__PccModem\0\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class PccModemClass : _PccModem, PccModem, __PccModem_Event
    {
        [DispId(1610809370)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Cancel();

        [DispId(1745027086)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern bool get_EncLogFile();

        /// <summary>
        /// The setter takes its value by reference, so callers must pass a variable, not a literal.
        /// </summary>
        [DispId(1745027086)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_EncLogFile([In, Out] ref bool p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809371)]
        public virtual extern bool Save();

        [DispId(1610809372)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Load();

        [DispId(1610809373)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Show([In, Out, Optional] ref short Modal);

        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1610809374)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string GetBaud([In, Out] ref short Baud);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809375)]
        public virtual extern short SetBaud([In, Out, MarshalAs(UnmanagedType.BStr)] ref string sBaud);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809376)]
        public virtual extern short GetPort();

        /// <summary>
        /// Both parameters are optional and by-reference. Only blnQuiet declares a default of
        /// false, and Asynchronous has none.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809377)]
        public virtual extern bool InitModem([In, Out, Optional] ref bool Asynchronous, [In, Out, Optional, DefaultParameterValue(false)] ref bool blnQuiet);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809378)]
        public virtual extern bool GetOK();

        [DispId(1745027072)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern VBA.Collection get_CFGFile();

        /// <summary>
        /// The CFGFile property is not symmetric: the getter returns a VBA.Collection interface,
        /// while the setter takes any object by value and marshals it as IDispatch, with no ref.
        /// </summary>
        [DispId(1745027072)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_CFGFile([In, MarshalAs(UnmanagedType.IDispatch)] object p0);

        [DispId(1610809379)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Validate([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Istring);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809380)]
        public virtual extern bool PccTest();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809383)]
        public virtual extern short TAPIGetModemIndex([In, Out, MarshalAs(UnmanagedType.BStr)] ref string strFriendlyName);

        [DispId(1610809384)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern short TAPIGetModemCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809385)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string TAPIGetModemName([In, Out] ref short intIndex);

        [DispId(1610809386)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CreateModemFile();
    }
}
