/*
 * Declares the managed view of a COM interface whose object holds transaction fields as paired
 * get_/set_ accessors and exposes four operations. Every member is forwarded to the COM object
 * instead of running in .NET, so all behaviour lives in that object. Callers set fields through
 * the set_ accessors and then call the parse or build methods. Those methods take no field
 * arguments, so they can only draw on state the object keeps between calls.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SC550
{
    /// <summary>
    /// The runtime identifies this interface by the Guid when it queries the COM object. Members
    /// map to vtable slots in declaration order, so reordering, adding or removing a member shifts
    /// every later slot and sends calls to the wrong method.
    /// </summary>
    [ComImport]
    [TypeLibType((short)4304)]
    [Guid("B5A69424-54DC-4002-90C0-EB8F828A9190")]
    public interface _clsInteracReq
    {
        /// <summary>
        /// The getter and setter of each property share one DispId, which is how late-bound
        /// IDispatch callers address the property. The value is passed by ref and marshalled as a
        /// BSTR in both directions, so the caller must pass a variable and the object may overwrite
        /// it.
        /// </summary>
        [DispId(1745027085)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_TipAmount([In][Out][MarshalAs(UnmanagedType.BStr)] ref string value);

        /// <summary>
        /// The returned BSTR is converted to a .NET string; a null BSTR arrives as null.
        /// </summary>
        [DispId(1745027085)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TipAmount();

        [DispId(1745027084)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_VFISerial([In][Out][MarshalAs(UnmanagedType.BStr)] ref string value);

        [DispId(1745027084)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_VFISerial();

        [DispId(1745027083)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_PinBlock([In][Out][MarshalAs(UnmanagedType.BStr)] ref string value);

        [DispId(1745027083)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PinBlock();

        [DispId(1745027082)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_Account([In][Out][MarshalAs(UnmanagedType.BStr)] ref string value);

        [DispId(1745027082)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Account();

        [DispId(1745027081)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_MacBlock([In][Out][MarshalAs(UnmanagedType.BStr)] ref string value);

        [DispId(1745027081)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_MacBlock();

        /// <summary>
        /// The enum crosses as its underlying integer. Nothing on this side checks that the value
        /// is a defined member, so undefined values reach the object unchanged.
        /// </summary>
        [DispId(1745027080)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_AccType([In][Out] ref GPSAccType value);

        [DispId(1745027080)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        GPSAccType get_AccType();

        [DispId(1745027079)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_TransCode([In][Out] ref GPSTransCode value);

        [DispId(1745027079)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        GPSTransCode get_TransCode();

        /// <summary>
        /// The value is a 16-bit short, so callers holding wider integers must narrow them into
        /// -32768..32767 before the call.
        /// </summary>
        [DispId(1745027078)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_TipType([In][Out] ref short value);

        [DispId(1745027078)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        short get_TipType();

        [DispId(1745027077)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_TrackII([In][Out][MarshalAs(UnmanagedType.BStr)] ref string value);

        [DispId(1745027077)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TrackII();

        [DispId(1745027076)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_SequenceNum([In][Out][MarshalAs(UnmanagedType.BStr)] ref string value);

        [DispId(1745027076)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SequenceNum();

        [DispId(1745027075)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_Amount([In][Out][MarshalAs(UnmanagedType.BStr)] ref string value);

        [DispId(1745027075)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Amount();

        [DispId(1745027074)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_TermID([In][Out][MarshalAs(UnmanagedType.BStr)] ref string value);

        [DispId(1745027074)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TermID();

        [DispId(1745027073)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_DisplayAmount([In][Out][MarshalAs(UnmanagedType.BStr)] ref string value);

        [DispId(1745027073)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_DisplayAmount();

        /// <summary>
        /// This setter and its getter carry the lowest DispId in the property range and are
        /// declared last among the accessors. The DispId is fixed here, while their vtable slot
        /// depends on this position.
        /// </summary>
        [DispId(1745027072)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_TransNameID([In][Out] ref GPSTransID value);

        [DispId(1745027072)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        GPSTransID get_TransNameID();

        /// <summary>
        /// The data string is passed by ref, so the object may rewrite the caller's variable. The
        /// bool result is the only success signal this interface gives for the parse.
        /// </summary>
        [DispId(1610809358)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ParseResponseData([In][Out][MarshalAs(UnmanagedType.BStr)] ref string szData);

        /// <summary>
        /// Takes no arguments, so the returned string can only come from values the object already
        /// holds, such as those set through the accessors above.
        /// </summary>
        [DispId(1610809359)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string BuildRemacData();

        /// <summary>
        /// Like the method above, this draws its result only from the object's held state. Every
        /// field it needs must be set beforehand.
        /// </summary>
        [DispId(1610809360)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string BuildInteracRequest();

        /// <summary>
        /// Takes no arguments and returns nothing, so any effect it has is on the state the object
        /// holds.
        /// </summary>
        [DispId(1610809361)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ClearData();
    }
}
