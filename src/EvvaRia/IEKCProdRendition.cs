/*
 * Declares a managed view of a native COM object that exposes image and text holes, page and media
 * settings, output and export settings, and lenticular values. The runtime routes each call
 * through the object's IUnknown-based vtable, so calls bind by slot position, not by name or
 * dispatch id. A caller obtains an instance from COM, fills holes either by numeric id or by name,
 * reads image hole geometry by id, and changes the few properties that have setters. No member
 * preserves the raw HRESULT, so a failing native call surfaces as an exception rather than a
 * return code.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace EvvaRia
{
   /// <summary>
   /// Member order must match the native vtable exactly: because the interface is IUnknown-based,
   /// inserting, removing or reordering any member shifts every later slot and sends calls to the
   /// wrong native function. The Guid is the interface id the runtime passes to QueryInterface when
   /// a COM object is cast to this type.
   /// </summary>
   [ComImport()]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [Guid("43613CA0-C59F-11D1-801E-006008AEC83C")]
   [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
   public interface IEKCProdRendition
   {
       /// <summary>
       /// The BSTR returned by the native side is copied into a managed string and then freed by
       /// the marshaler, so the caller is left owning no native memory.
       /// </summary>
       [MethodImpl(MethodImplOptions.InternalCall)]
       [return: MarshalAs(UnmanagedType.BStr)]
       string ControlName();
       /// <summary>
       /// pUnk is passed as a raw IUnknown pointer, so any COM-visible object can be supplied and
       /// the managed side does no type check. Hole ids are plain integers with no range enforced
       /// here.
       /// </summary>
       [MethodImpl(MethodImplOptions.InternalCall)]
       void SetImageInHoleById([In, MarshalAs(UnmanagedType.IUnknown)] object pUnk, [In] int dwImageHoleId);
       [MethodImpl(MethodImplOptions.InternalCall)]
       void SetTextInHoleById([In, MarshalAs(UnmanagedType.BStr)] string Text, [In] int dwTextHoleId);
       /// <summary>
       /// The by-name variants send the hole name as a BSTR, and a null managed string is marshaled
       /// as a null BSTR.
       /// </summary>
       [MethodImpl(MethodImplOptions.InternalCall)]
       void SetImageInHoleByName([In, MarshalAs(UnmanagedType.IUnknown)] object pUnk, [In, MarshalAs(UnmanagedType.BStr)] string HoleName);
       [MethodImpl(MethodImplOptions.InternalCall)]
       void SetTextInHoleByName([In, MarshalAs(UnmanagedType.BStr)] string Text, [In, MarshalAs(UnmanagedType.BStr)] string HoleName);
       /// <summary>
       /// The native value is a 16-bit signed integer, so a copy count above 32767 cannot be
       /// represented.
       /// </summary>
       [DispId(1610678277)]
       short NumCopies
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           get;
           [MethodImpl(MethodImplOptions.InternalCall)]
           [param: In]
           set;
       }
       /// <summary>
       /// Because signatures are not preserved, this int is the native method's separate out value,
       /// and a failure HRESULT still raises an exception instead of appearing here.
       /// </summary>
       [MethodImpl(MethodImplOptions.InternalCall)]
       int EndTheProduct();
       [DispId(1610678280)]
       int NumImageHoles
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           get;
       }
       [DispId(1610678281)]
       int NumTextHoles
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           get;
       }
       /// <summary>
       /// These four getters take the same image hole id and together give the hole's rectangle as
       /// an origin plus a size in floats, in whatever units the native object uses.
       /// </summary>
       [MethodImpl(MethodImplOptions.InternalCall)]
       float GetImageHoleXOrigin([In] int nImageHoleId);
       [MethodImpl(MethodImplOptions.InternalCall)]
       float GetImageHoleYOrigin([In] int nImageHoleId);
       [MethodImpl(MethodImplOptions.InternalCall)]
       float GetImageHoleWidth([In] int nImageHoleId);
       [MethodImpl(MethodImplOptions.InternalCall)]
       float GetImageHoleHeight([In] int nImageHoleId);
       /// <summary>
       /// Boolean members on an IUnknown COM interface marshal as VARIANT_BOOL by default, where
       /// any nonzero native value reads as true and 0 reads as false.
       /// </summary>
       [DispId(1610678286)]
       System.Boolean OverSpray
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           get;
       }
       [DispId(1610678287)]
       int MediaId
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           get;
       }
       [DispId(1610678288)]
       float DefaultCropBoxRatio
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           get;
       }
       [DispId(1610678289)]
       float OutputResolution
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           get;
       }
       [DispId(1610678290)]
       int NumImages
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           get;
       }
       [DispId(1610678291)]
       float PageWidth
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           get;
       }
       [DispId(1610678292)]
       float PageHeight
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           get;
       }
       [DispId(1610678293)]
       string OutputType
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           [return: MarshalAs(UnmanagedType.BStr)]
           get;
       }
       [DispId(1610678294)]
       string ExportType
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           [return: MarshalAs(UnmanagedType.BStr)]
           get;
       }
       /// <summary>
       /// ExportPath, TALNORIOClassId and HostName are the only string properties with setters, and
       /// each assignment sends a new BSTR copied from the managed string.
       /// </summary>
       [DispId(1610678295)]
       string ExportPath
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           [return: MarshalAs(UnmanagedType.BStr)]
           get;
           [MethodImpl(MethodImplOptions.InternalCall)]
           [param: In, MarshalAs(UnmanagedType.BStr)]
           set;
       }
       [DispId(1610678297)]
       string TALNORIOClassId
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           [return: MarshalAs(UnmanagedType.BStr)]
           get;
           [MethodImpl(MethodImplOptions.InternalCall)]
           [param: In, MarshalAs(UnmanagedType.BStr)]
           set;
       }
       [DispId(1610678299)]
       string PrinterType
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           [return: MarshalAs(UnmanagedType.BStr)]
           get;
       }
       [DispId(1610678300)]
       string HostName
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           [return: MarshalAs(UnmanagedType.BStr)]
           get;
           [MethodImpl(MethodImplOptions.InternalCall)]
           [param: In, MarshalAs(UnmanagedType.BStr)]
           set;
       }
       [DispId(1610678302)]
       int SortValue
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           get;
       }
       [DispId(1610678303)]
       int PadSize
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           get;
       }
       [DispId(1610678304)]
       System.Boolean MirrorFlag
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           get;
           [MethodImpl(MethodImplOptions.InternalCall)]
           [param: In]
           set;
       }
       [DispId(1610678306)]
       System.Boolean LaminateFlag
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           get;
       }
       [DispId(1610678307)]
       HOP_MEDIA_TYPE MediaType
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           get;
       }
       [DispId(1610678308)]
       MEDIA_SIZE MediaSize
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           get;
       }
       /// <summary>
       /// These three parameterless calls share their suffixes with the three settable string
       /// properties. Since no value is passed, whatever value they apply comes entirely from the
       /// native side.
       /// </summary>
       [MethodImpl(MethodImplOptions.InternalCall)]
       void SetToOriginalTALNORIOClassId();
       [MethodImpl(MethodImplOptions.InternalCall)]
       void SetToOriginalHostName();
       [MethodImpl(MethodImplOptions.InternalCall)]
       void SetToOriginalExportPath();
       [DispId(1610678312)]
       string Name
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           [return: MarshalAs(UnmanagedType.BStr)]
           get;
       }
       [DispId(1610678313)]
       string Id
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           [return: MarshalAs(UnmanagedType.BStr)]
           get;
       }
       [DispId(1610678314)]
       string BMPPath
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           [return: MarshalAs(UnmanagedType.BStr)]
           get;
       }
       [DispId(1610678315)]
       string LargeBMPPath
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           [return: MarshalAs(UnmanagedType.BStr)]
           get;
       }
       [DispId(1610678316)]
       ImxInterleaveDirection InterleaveDirection
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           get;
       }
       [DispId(1610678317)]
       float LenticularResolution
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           get;
       }
       [DispId(1610678318)]
       float LenticularPitch
       {
           [MethodImpl(MethodImplOptions.InternalCall)]
           get;
       }
       /// <summary>
       /// This is another per-hole query keyed by the same image hole id that the geometry getters
       /// use.
       /// </summary>
       [MethodImpl(MethodImplOptions.InternalCall)]
       int GetNumImagesInHole([In] int nImageHoleId);
       /// <summary>
       /// UnmanagedType.Struct on an object return means the native side hands back a VARIANT. The
       /// marshaler converts it to whatever managed type its variant type maps to, for example an
       /// array for a SAFEARRAY, so callers must cast the result.
       /// </summary>
       [MethodImpl(MethodImplOptions.InternalCall)]
       [return: MarshalAs(UnmanagedType.Struct)]
       object GetAllImageHoles();
       [MethodImpl(MethodImplOptions.InternalCall)]
       [return: MarshalAs(UnmanagedType.Struct)]
       object GetAllTextHoles();
   }
}
