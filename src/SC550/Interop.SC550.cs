/*
 * Exposes a COM request object to managed code as a class whose members are all extern calls that
 * the runtime forwards to the underlying COM instance. Each request field is a property pair, a
 * setter and a getter that share one dispatch ID. The class declares no managed fields, so every
 * value set here lives in the COM object between calls. Four plain methods sit beside the
 * properties: two return strings, one takes a string by reference and returns a bool, and one
 * takes and returns nothing.
 */
namespace SC550 {
  /// <summary>
  /// ComImport with ClassInterface(0), which is ClassInterfaceType.None, means no class interface
  /// is generated and the members are reached through the implemented interfaces. The Guid is the
  /// CLSID used to activate the COM object when this class is constructed with new, so changing it
  /// points construction at a different registration. TypeLibType(2) is the FCanCreate flag, which
  /// marks the coclass as creatable.
  /// </summary>
  [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.ClassInterface(((System.Int16)(0))), System.Runtime.InteropServices.Guid("70C43242-2010-4041-BD81-105E4860532D"), System.Runtime.InteropServices.TypeLibType(((System.Int16)(2)))]
  public class clsInteracReqClass : SC550._clsInteracReq, SC550.clsInteracReq {
    /// <summary>
    /// The setter passes the string as a BSTR by reference, marked In and Out, so the caller must
    /// pass a variable. When the call returns, that variable holds whatever the COM side left in
    /// the BSTR. The getter below shares DispId 1745027085, which is how a dispatch interface pairs
    /// a property put and get under one ID.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027085)]
    public virtual extern void set_TipAmount([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027085)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
    public virtual extern string get_TipAmount();
    /// <summary>
    /// Property IDs descend by one per property, from TipAmount at 1745027085 down to TransNameID
    /// at 1745027072. A new or reordered property must keep its get and set on the same ID and must
    /// not reuse another property's ID.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027084)]
    public virtual extern void set_VFISerial([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027084)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
    public virtual extern string get_VFISerial();
    /// <summary>
    /// Like the other string properties, PinBlock crosses as a BSTR, so null and empty differ. A
    /// null string arrives as a null BSTR, and an empty string arrives as a zero-length one.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027083)]
    public virtual extern void set_PinBlock([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027083)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
    public virtual extern string get_PinBlock();
    /// <summary>
    /// Account follows the same by-reference BSTR pattern, so the caller's variable may come back
    /// changed after the setter runs.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027082)]
    public virtual extern void set_Account([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027082)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
    public virtual extern string get_Account();
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027081)]
    public virtual extern void set_MacBlock([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027081)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
    public virtual extern string get_MacBlock();
    /// <summary>
    /// Enum-typed properties carry no MarshalAs, so the enum is marshaled as its underlying
    /// integer. A value not declared in GPSAccType still passes through unchecked on the managed
    /// side.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027080)]
    public virtual extern void set_AccType([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref SC550.GPSAccType p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027080)]
    public virtual extern SC550.GPSAccType get_AccType();
    /// <summary>
    /// TransCode uses the same integer marshaling as AccType, so its getter can return a number
    /// that matches no named GPSTransCode member.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027079)]
    public virtual extern void set_TransCode([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref SC550.GPSTransCode p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027079)]
    public virtual extern SC550.GPSTransCode get_TransCode();
    /// <summary>
    /// TipType is a short and crosses as a 16-bit integer. The meanings of its values are not given
    /// by this declaration.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027078)]
    public virtual extern void set_TipType([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref short p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027078)]
    public virtual extern short get_TipType();
    /// <summary>
    /// TrackII is plain text here, with no length or format check before it reaches the COM object.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027077)]
    public virtual extern void set_TrackII([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027077)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
    public virtual extern string get_TrackII();
    /// <summary>
    /// SequenceNum is a string rather than a number, so leading zeros or other characters the
    /// caller supplies are passed as they stand.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027076)]
    public virtual extern void set_SequenceNum([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027076)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
    public virtual extern string get_SequenceNum();
    /// <summary>
    /// Amount, TipAmount and DisplayAmount are all text, not numeric types. The managed side does
    /// no parsing, rounding or range check, so a value such as "12.50" or "1250" reaches the COM
    /// object exactly as written.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027075)]
    public virtual extern void set_Amount([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027075)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
    public virtual extern string get_Amount();
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027074)]
    public virtual extern void set_TermID([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027074)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
    public virtual extern string get_TermID();
    /// <summary>
    /// DisplayAmount is a separate property from Amount, so the two can hold different text at the
    /// same time.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027073)]
    public virtual extern void set_DisplayAmount([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027073)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
    public virtual extern string get_DisplayAmount();
    /// <summary>
    /// TransNameID carries the lowest property ID, 1745027072. Its setter, like the other enum
    /// setters, takes its argument by reference, so a literal cannot be passed directly.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027072)]
    public virtual extern void set_TransNameID([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref SC550.GPSTransID p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.DispId(1745027072)]
    public virtual extern SC550.GPSTransID get_TransNameID();
    /// <summary>
    /// Method IDs run from 1610809358 to 1610809361, a range separate from the properties.
    /// ParseResponseData takes its input by reference like the setters, so the caller's variable
    /// may be replaced. With no MarshalAs, its bool return uses the COM interop default of
    /// VARIANT_BOOL.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(1610809358)]
    public virtual extern bool ParseResponseData([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string szData);
    /// <summary>
    /// The returned BSTR is converted to a managed string and the native copy is freed by the
    /// marshaler. The method takes no arguments, so the caller supplies nothing beyond what the
    /// object already holds on the COM side.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(1610809359)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
    public virtual extern string BuildRemacData();
    /// <summary>
    /// BuildInteracRequest has the same shape as BuildRemacData: no arguments and a BSTR return
    /// turned into a managed string. The two have different dispatch IDs, so they are distinct
    /// calls on the COM object.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(1610809360)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
    public virtual extern string BuildInteracRequest();
    /// <summary>
    /// ClearData returns nothing. Like every member here it lacks PreserveSig, so a failing HRESULT
    /// from the COM object is thrown as an exception rather than returned.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(1610809361)]
    public virtual extern void ClearData();
  }
}
