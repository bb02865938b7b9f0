/*
 * Declares managed wrappers for COM classes, so .NET code can create these objects and call them
 * through the runtime's COM interop. Each class is [ComImport] with a Guid that identifies the COM
 * class to activate. Each method is extern with InternalCall, so the runtime forwards the call to
 * the COM object instead of running managed code. ClassInterfaceType.None means no class interface
 * is generated: members are reached through the listed interfaces, and each DispId ties a method
 * to its member there. PccGiftCardSetupClass exposes interface-typed properties that get or
 * replace other setup objects, and a string-driven call that returns a late-bound object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
  /// <summary>
  /// FCanCreate marks the coclass as creatable, so `new PccGSARAuthClass()` activates the COM class
  /// with this Guid rather than building a managed object.
  /// </summary>
  [TypeLibType(TypeLibTypeFlags.FCanCreate)]
  [Guid("27B369E0-3054-4660-A9A1-49B56EE21B06")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComImport]
  public class PccGSARAuthClass : _PccGSARAuth, PccGSARAuth
  {
    /// <summary>
    /// Both strings travel as BSTRs by reference with In and Out, so the COM side receives their
    /// values and anything it writes back replaces the caller's variables after the call returns;
    /// the bool result comes from the COM object and is not checked here.
    /// </summary>
    [DispId(1610809351)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern bool OpenConnection([In, Out, MarshalAs(UnmanagedType.BStr)] ref string szURL, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string szPort);

    [DispId(1610809352)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern bool CloseConnection();

    /// <summary>
    /// Unlike SendPacket, the message is passed by reference with In and Out, so the caller's
    /// string may hold a different value once Send returns.
    /// </summary>
    [DispId(1610809353)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern bool Send([In, Out, MarshalAs(UnmanagedType.BStr)] ref string strMessage);

    /// <summary>
    /// The input is In only, so the caller's string is never updated by this call.
    /// </summary>
    [DispId(1610809354)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern bool SendPacket([In, MarshalAs(UnmanagedType.BStr)] string strInput);

    /// <summary>
    /// The returned BSTR is converted to a managed string, and a null BSTR arrives as null, so
    /// callers that use the text directly should allow for that.
    /// </summary>
    [DispId(1610809356)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    public virtual extern string ReadBuffer();

    [DispId(1610809357)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    public virtual extern string ClearReadBuffer();

    /// <summary>
    /// Shares its DispId number with PccGVEXSetupClass.Load, but DispIds are resolved per
    /// interface, so the two do not collide.
    /// </summary>
    [DispId(1610809360)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern bool LostConnection();
  }

  /// <summary>
  /// Creatable like PccGSARAuthClass; its Show variants and Save/Load are forwarded to the COM
  /// object by DispId.
  /// </summary>
  [TypeLibType(TypeLibTypeFlags.FCanCreate)]
  [Guid("F3FC650D-41A7-4420-945C-F23CE947A191")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComImport]
  public class PccGSARGiftSetupClass : _PccGSARGiftSetup, PccGSARGiftSetup
  {
    /// <summary>
    /// Modal is an optional short passed by reference, so whatever value the COM side leaves in it
    /// is copied back into the caller's variable.
    /// </summary>
    [DispId(1610809389)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern bool Show([In, Out, Optional] ref short Modal);

    [DispId(1610809390)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern bool ShowGiftCard([In, Out, Optional] ref short Modal);

    [DispId(1610809391)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern bool Save();

    [DispId(1610809392)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern bool Load();

    /// <summary>
    /// This getter and set_SecondaryIP share one DispId and form the get and put halves of a single
    /// COM property.
    /// </summary>
    [DispId(1745027077)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern bool get_SecondaryIP();

    /// <summary>
    /// The new value is passed by reference, so the argument must be a variable, and the call may
    /// rewrite it.
    /// </summary>
    [DispId(1745027077)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void set_SecondaryIP([In, Out] ref bool p0);

    [DispId(1610809393)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern bool ShowAdvanced([In, Out, Optional] ref short Modal);
  }

  /// <summary>
  /// Carries no TypeLibType attribute, unlike the other classes, but ComImport plus the Guid is
  /// still enough for `new` to activate it.
  /// </summary>
  [Guid("B119C62C-D4B5-47CD-ACD9-AA2E782B34AA")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComImport]
  public class PccGVEXSetupClass : _PccGVEXSetup, PccGVEXSetup
  {
    [DispId(1610809358)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern bool Show([In, Out, Optional] ref short Modal);

    [DispId(1610809359)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern bool Save();

    [DispId(1610809360)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern bool Load();

    /// <summary>
    /// MarshalAs(Struct) on an object return means a COM VARIANT is converted to whatever managed
    /// type matches its contents, so callers must inspect or cast the result.
    /// </summary>
    [DispId(1610809361)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object CreateGVEXExtFile();

    [DispId(1610809364)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern bool ShowGC([In, Out, Optional] ref short Modal);
  }

  /// <summary>
  /// Adds the FAppObject and FPreDeclId type-library flags to FCanCreate; these are metadata copied
  /// from the type library, and managed code still creates the object with `new`.
  /// </summary>
  [TypeLibType(TypeLibTypeFlags.FAppObject | TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FPreDeclId)]
  [Guid("BFD49432-9C7B-42DB-8052-312F8375CE9A")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComImport]
  public class PccGiftCardSetupClass : _PccGiftCardSetup, PccGiftCardSetup
  {
    [DispId(1610809372)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern bool Show([In, Out, Optional] ref short Modal);

    [DispId(1610809373)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern bool Save();

    [DispId(1610809374)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern bool Load();

    /// <summary>
    /// Each get_/set_ pair below shares one DispId and forms one COM property holding another setup
    /// object. MarshalAs(Interface) wraps the returned interface pointer in a runtime callable
    /// wrapper typed as that interface.
    /// </summary>
    [DispId(1745027092)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern PccGVEXSetup get_PccGVEXSetup();

    /// <summary>
    /// The replacement object is passed by reference, so the caller's variable may point to a
    /// different wrapper after the put returns.
    /// </summary>
    [DispId(1745027092)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void set_PccGVEXSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccGVEXSetup p0);

    [DispId(1745027091)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern PccVTECSetup get_PccVTECSetup();

    [DispId(1745027091)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void set_PccVTECSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccVTECSetup p0);

    [DispId(1745027090)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern PccVLNKSetup get_PccVLNKSetup();

    [DispId(1745027090)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void set_PccVLNKSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccVLNKSetup p0);

    [DispId(1745027089)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern PccGsarSetup get_PccGsarSetup();

    [DispId(1745027089)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void set_PccGsarSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccGsarSetup p0);

    [DispId(1745027088)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern PccGSARGiftSetup get_PccGSARGiftSetup();

    [DispId(1745027088)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void set_PccGSARGiftSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccGSARGiftSetup p0);

    [DispId(1745027087)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern PccBPASSetup get_PccBPASSetup();

    [DispId(1745027087)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void set_PccBPASSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccBPASSetup p0);

    [DispId(1745027086)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern PccCcrdSetup get_PccCcrdSetup();

    [DispId(1745027086)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void set_PccCcrdSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccCcrdSetup p0);

    [DispId(1745027085)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern PccLYNKGiftSetup get_PccLYNKGiftSetup();

    [DispId(1745027085)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void set_PccLYNKGiftSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccLYNKGiftSetup p0);

    [DispId(1745027084)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern PccBPSGiftSetup get_PccBPSGiftSetup();

    [DispId(1745027084)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void set_PccBPSGiftSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccBPSGiftSetup p0);

    [DispId(1745027083)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern PccMELLSetup get_PccMELLSetup();

    [DispId(1745027083)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void set_PccMELLSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccMELLSetup p0);

    [DispId(1745027082)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern PccWRLDSetup get_PccWRLDSetup();

    [DispId(1745027082)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void set_PccWRLDSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccWRLDSetup p0);

    [DispId(1745027081)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern PccDMRKSetup get_PccDMRKSetup();

    [DispId(1745027081)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void set_PccDMRKSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccDMRKSetup p0);

    /// <summary>
    /// Same get/put pattern with the PCCBBGFSetup interface; the mixed casing of these accessor
    /// names matches the interface names exactly and must be kept.
    /// </summary>
    [DispId(1745027080)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern PCCBBGFSetup get_PCCBBGFSetup();

    [DispId(1745027080)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void set_PCCBBGFSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PCCBBGFSetup p0);

    [DispId(1745027079)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern PCCSMTSSetup get_PCCSMTSSetup();

    [DispId(1745027079)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void set_PCCSMTSSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PCCSMTSSetup p0);

    [DispId(1745027078)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern PccOPTISetup get_PccOPTISetup();

    [DispId(1745027078)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void set_PccOPTISetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccOPTISetup p0);

    /// <summary>
    /// DispId 1745027077 also appears on SecondaryIP in PccGSARGiftSetupClass; the values live in
    /// different interfaces and do not conflict.
    /// </summary>
    [DispId(1745027077)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern PCCSPSGiftSetup get_PCCSPSGiftSetup();

    [DispId(1745027077)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void set_PCCSPSGiftSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PCCSPSGiftSetup p0);

    [DispId(1745027076)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern PccSVSISetup get_PccSVSISetup();

    [DispId(1745027076)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void set_PccSVSISetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccSVSISetup p0);

    /// <summary>
    /// Returns nothing, so there is no bool to check. A failing HRESULT from the COM call is the
    /// only sign of failure, and interop raises it as an exception.
    /// </summary>
    [DispId(1610809375)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void CreateGCTFile();

    /// <summary>
    /// The string goes in by reference and may be rewritten. The result is marshalled as IDispatch
    /// and arrives as a plain object, so callers need late binding or a cast to the expected
    /// interface.
    /// </summary>
    [DispId(1610809376)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object ProcessorSetup([In, Out, MarshalAs(UnmanagedType.BStr)] ref string strProcessor);

    [DispId(1745027075)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern PCCGAPISetup get_PCCGAPISetup();

    [DispId(1745027075)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void set_PCCGAPISetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PCCGAPISetup p0);

    /// <summary>
    /// The lowercase prefix in pccMOCASetup matches the interface name and must be kept as written
    /// for the code to compile.
    /// </summary>
    [DispId(1745027074)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern pccMOCASetup get_pccMOCASetup();

    [DispId(1745027074)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void set_pccMOCASetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref pccMOCASetup p0);

    [DispId(1745027073)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern PccVisaGiftSetup get_PccVisaGiftSetup();

    [DispId(1745027073)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void set_PccVisaGiftSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccVisaGiftSetup p0);

    /// <summary>
    /// The accessor is named PccChstGiftSetup while its type is PccChockStoneGiftSetup, so a search
    /// by one name will not find the other.
    /// </summary>
    [DispId(1745027072)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern PccChockStoneGiftSetup get_PccChstGiftSetup();

    [DispId(1745027072)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void set_PccChstGiftSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccChockStoneGiftSetup p0);
  }
}
