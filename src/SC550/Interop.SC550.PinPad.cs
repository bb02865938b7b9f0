/*
 * Declares the managed view of a COM pin pad component so that .NET code can call it through the
 * runtime's COM interop. _PinSC550 carries the calls: serial and behaviour settings as get_/set_
 * accessor pairs, then commands and two string helpers. Each of the two event interfaces has one
 * callback that reports a GPSPinPadAction and a GPSRespStatus, and a matching delegate gives
 * managed handlers the same by-reference signature. No state is kept on the managed side, because
 * the COM object behind each interface implements every member.
 */
namespace SC550
{
  using System;
  using System.Runtime.InteropServices;
  using System.Runtime.CompilerServices;
  
  
  /// <summary>
  /// ComImport with this Guid binds the interface to the registered component, and the runtime
  /// builds the call stubs. Member order and DispIds therefore have to agree with the component's
  /// type library when members are edited or reordered.
  /// </summary>
  [TypeLibType(4304)]
  [Guid("1E874A2E-08CE-467F-8FC6-C8120735FF4A")]
  [ComImport]
  public interface _PinSC550
  {
    /// <summary>
    /// A setter and a getter that share one DispId form a single COM property. The setter takes its
    /// value by reference, so the component may overwrite the caller's variable.
    /// </summary>
    [DispId(1745027105)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    void set_CommVisible([In] [Out] ref bool p0);

    [DispId(1745027105)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    bool get_CommVisible();

    /// <summary>
    /// The timeout, baud rate, parity, port and data bits are passed as BSTR strings rather than
    /// numbers. Callers format them as text, and any parsing of them is left to the component.
    /// </summary>
    [DispId(1745027104)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    void set_TimeOut([In] [MarshalAs(UnmanagedType.BStr)] [Out] ref string p0);

    [DispId(1745027104)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [return: MarshalAs(UnmanagedType.BStr)]
    string get_TimeOut();

    [DispId(1745027103)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    void set_Baud([In] [MarshalAs(UnmanagedType.BStr)] [Out] ref string p0);

    [DispId(1745027103)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [return: MarshalAs(UnmanagedType.BStr)]
    string get_Baud();

    [DispId(1745027102)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    void set_Parity([In] [MarshalAs(UnmanagedType.BStr)] [Out] ref string p0);

    [DispId(1745027102)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [return: MarshalAs(UnmanagedType.BStr)]
    string get_Parity();

    [DispId(1745027101)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    void set_Port([In] [MarshalAs(UnmanagedType.BStr)] [Out] ref string p0);

    [DispId(1745027101)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [return: MarshalAs(UnmanagedType.BStr)]
    string get_Port();

    [DispId(1745027100)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    void set_DataBits([In] [MarshalAs(UnmanagedType.BStr)] [Out] ref string p0);

    [DispId(1745027100)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [return: MarshalAs(UnmanagedType.BStr)]
    string get_DataBits();

    [DispId(1745027098)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    void set_ServerPath([In] [MarshalAs(UnmanagedType.BStr)] [Out] ref string p0);

    [DispId(1745027098)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [return: MarshalAs(UnmanagedType.BStr)]
    string get_ServerPath();

    [DispId(1745027097)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    bool get_AutoProcess();

    [DispId(1745027097)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    void set_AutoProcess([In] [Out] ref bool p0);

    [DispId(1745027096)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [return: MarshalAs(UnmanagedType.BStr)]
    string get_AutoInterval();

    [DispId(1745027096)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    void set_AutoInterval([In] [MarshalAs(UnmanagedType.BStr)] [Out] ref string p0);

    [DispId(1745027095)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    void set_DefaultLanguageCode([In] [MarshalAs(UnmanagedType.BStr)] [Out] ref string p0);

    [DispId(1745027095)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [return: MarshalAs(UnmanagedType.BStr)]
    string get_DefaultLanguageCode();

    /// <summary>
    /// This getter takes an argument: the status code goes in by reference and a string comes back.
    /// That makes it a parameterised property and not a plain value.
    /// </summary>
    [DispId(1745027091)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [return: MarshalAs(UnmanagedType.BStr)]
    string get_ResponseAsString([In] [Out] ref GPSRespStatus eCode);

    /// <summary>
    /// These methods have no PreserveSig, so the runtime turns a failing HRESULT from the component
    /// into an exception. Callers see a failure as a throw, not as a return value.
    /// </summary>
    [DispId(1610809386)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void OpenPort();

    [DispId(1610809387)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void ClosePort();

    [DispId(1610809388)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Initialize();

    [DispId(1610809389)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetSerialBlock();

    [DispId(1610809390)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void StartMSR();

    [DispId(1610809391)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Cancel();

    /// <summary>
    /// Only szIDUpper is required. The lower text defaults to an empty string and the language code
    /// is optional, so a call may pass one, two or three arguments.
    /// </summary>
    [DispId(1610809392)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void DispGenMsg([In] [MarshalAs(UnmanagedType.BStr)] [Out] ref string szIDUpper, [In] [MarshalAs(UnmanagedType.BStr)] [Out, Optional] [DefaultParameterValue("")] ref string szIDLower, [In] [Out, Optional] ref GPSLangCode eLangCode);

    [DispId(1610809393)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void DispObtainCard([In] [Out] ref GPSLangCode eLangCode);

    [DispId(1610809394)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void RequestMAC([In] [MarshalAs(UnmanagedType.BStr)] [Out] ref string szData);

    /// <summary>
    /// If the caller omits the language code, the component receives the declared default, which is
    /// the enum value cast from -1.
    /// </summary>
    [DispId(1610809395)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void InteracAnalysis([In] [MarshalAs(UnmanagedType.BStr)] [Out] ref string szData, [In] [Out, Optional] [DefaultParameterValue((GPSLangCode)(-1))] ref GPSLangCode eLangCode);

    [DispId(1610809396)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void LoadKey([In] [MarshalAs(UnmanagedType.BStr)] [Out] ref string szData);

    [DispId(1610809397)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void RequestInterac([In] [MarshalAs(UnmanagedType.BStr)] [Out] ref string szData, [In] [Out, Optional] ref GPSLangCode eLangCode);

    [DispId(1610809398)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void DispPrinterDown([In] [Out] ref GPSLangCode eLangCode);

    [DispId(1610809399)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void DispBankResponse([In] [MarshalAs(UnmanagedType.BStr)] [Out] ref string szBankCode, [In] [MarshalAs(UnmanagedType.BStr)] [Out, Optional] [DefaultParameterValue("")] ref string szISOCode, [In] [Out, Optional] ref GPSLangCode eLangCode);

    /// <summary>
    /// Both helpers take their input by reference and return the converted text. The data crosses
    /// the interop boundary as a BSTR in both directions.
    /// </summary>
    [DispId(1610809400)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string Base64Encode([In] [MarshalAs(UnmanagedType.BStr)] [Out] ref string szData);

    [DispId(1610809401)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string Base64Decode([In] [MarshalAs(UnmanagedType.BStr)] [Out] ref string szData);

  }
  /// <summary>
  /// This is an event source interface. The component calls ActionUpdate on a connected sink and
  /// passes the current action together with a response status.
  /// </summary>
  [TypeLibType(4240)]
  [InterfaceType(2)]
  [Guid("58DBA776-1B08-4BB5-87D9-8D630BEEE7B9")]
  [ComImport]
  public interface __PinSC550
  {
    /// <summary>
    /// PreserveSig keeps the raw signature, so no HRESULT on this callback becomes an exception.
    /// Both arguments are by reference, so a sink can change the values it was given.
    /// </summary>
    [DispId(1)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void ActionUpdate([In] [Out] ref GPSPinPadAction eAction, [In] [Out] ref GPSRespStatus eResp);
  }
  /// <summary>
  /// ComVisible(false) keeps this delegate out of COM. Its parameters mirror ActionUpdate, so a
  /// handler receives the same action and status references.
  /// </summary>
  [ComVisible(false)]
  public delegate void __PinSC550_ActionUpdateEventHandler([In] [Out] ref GPSPinPadAction eAction, [In] [Out] ref GPSRespStatus eResp);
  /// <summary>
  /// This is a second event source under its own Guid. Its single callback is named UpDate and has
  /// the same shape as ActionUpdate.
  /// </summary>
  [TypeLibType(4240)]
  [InterfaceType(2)]
  [Guid("67549F2B-0B9D-4FF7-AC48-31D806811FA3")]
  [ComImport]
  public interface __clsGlobalAPi
  {
    [DispId(1)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void UpDate([In] [Out] ref GPSPinPadAction eAction, [In] [Out] ref GPSRespStatus eResp);
  }
  /// <summary>
  /// This delegate matches UpDate exactly, so one handler method fits both it and the ActionUpdate
  /// delegate.
  /// </summary>
  [ComVisible(false)]
  public delegate void __clsGlobalAPi_UpDateEventHandler([In] [Out] ref GPSPinPadAction eAction, [In] [Out] ref GPSRespStatus eResp);
}
