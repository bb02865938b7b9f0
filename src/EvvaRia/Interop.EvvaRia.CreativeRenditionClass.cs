/*
 * Declares a runtime callable wrapper so managed code can create a native COM object and call into
 * it; no member has a managed body. Each member is extern with InternalCall, so the runtime
 * forwards every call across COM. On the way it converts strings to and from BSTRs, objects to
 * IUnknown pointers and bool to VARIANT_BOOL. Many operations are declared twice: once as a public
 * virtual member for callers holding the class type, and again as an explicit interface
 * implementation that binds only through that interface. The class keeps no managed fields and
 * checks no arguments or call order here.
 */
namespace EvvaRia {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System;
    
    
    /// <summary>
    /// Constructing this type with new asks COM to activate the class registered under the Guid
    /// below, which throws COMException if that class cannot be activated. The result is a runtime
    /// callable wrapper whose native reference is released when the wrapper is finalized or passed
    /// to Marshal.ReleaseComObject. FCanCreate marks the type as creatable, and
    /// ClassInterfaceType.None means no class interface is generated for it. No member uses
    /// PreserveSig, so a failing HRESULT from any call surfaces as an exception rather than a
    /// return code.
    /// </summary>
    [ComImport()]
    [Guid("53308BB3-9D9A-11D1-A00C-00609753E52B")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class WELBEREXCreativeRenditionClass : IEKCCreativeRenditionDisp, WELBEREXCreativeRendition,
        IEKCCreativeRendition, IImxImaWrapper, IImxTransform, IImxColorMgmt, IImxCreativeMgmt, 
        IImxCreativeMgmt2, IImxPrepMgmt, IImxSpatialMgmt, IImxUserImgMgmt, IEKCKioskEditInputCrop, 
        IEKCKioskCompositionSize, IEKCKioskCompositionSize2, IEKCActiveViewEdit, IEKCKioskEditColorEffect, 
        IEKCKioskEditableItem, IEKCTemplateControl {
        
        /// <summary>
        /// DispId 0 is the standard default-member dispatch ID, so late-bound callers that invoke
        /// the object without naming a member reach this method; the returned BSTR is turned into a
        /// managed string and freed by the marshaler.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ControlName();
        /// <summary>
        /// The native VARIANT_BOOL result is converted to a managed bool by the default COM interop
        /// marshaling for bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1012)]
        public virtual extern bool StatusOK();
        /// <summary>
        /// FileName is marshaled as a BSTR allocated for the duration of the call and freed
        /// afterwards; a null string crosses as a null BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1014)]
        public virtual extern void DumpGraph(
            [In()]
            [MarshalAs(UnmanagedType.BStr)]
            string FileName);
        /// <summary>
        /// Caching is set per output, keyed by OutIdx; GetCaching reads it back with the same
        /// index. IImxTransform also exposes a parameterless Caching property, which is a separate
        /// entry point.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1016)]
        public virtual extern void SetCaching(
            [In()]
            int OutIdx, 
            [In()]
            bool CachingEnabled);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1017)]
        public virtual extern bool GetCaching(
            [In()]
            int OutIdx);
        /// <summary>
        /// The ImxColorSpace result crosses COM as its underlying integer and is cast back to the
        /// enum without range checking, so an unlisted native value still arrives as an enum value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1018)]
        public virtual extern ImxColorSpace GetColorSpace(
            [In()]
            int OutIdx);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1019)]
        public virtual extern ImxSpatialUnit GetUnit(
            [In()]
            int OutIdx);
        /// <summary>
        /// GetWidth, GetHeight and GetUnit all key on the same OutIdx, so reading one output's size
        /// means passing one index to each call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1020)]
        public virtual extern double GetWidth(
            [In()]
            int OutIdx);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1021)]
        public virtual extern double GetHeight(
            [In()]
            int OutIdx);
        /// <summary>
        /// Resolutions are addressed by a pair of indices: for example, after GetNumResolutions(0),
        /// each ResIdx is passed together with OutIdx 0 to both GetHorzResolution and
        /// GetVertResolution to read one horizontal and vertical value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1022)]
        public virtual extern int GetNumResolutions(
            [In()]
            int OutIdx);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1023)]
        public virtual extern int GetHorzResolution(
            [In()]
            int OutIdx, 
            [In()]
            int ResIdx);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1024)]
        public virtual extern int GetVertResolution(
            [In()]
            int OutIdx, 
            [In()]
            int ResIdx);
        /// <summary>
        /// pUnk is marshaled as an IUnknown pointer: a COM wrapper object hands over its native
        /// interface, while a plain managed object is exposed through a COM callable wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void SetImageInHoleById(
            [In()]
            [MarshalAs(UnmanagedType.IUnknown)]
            object pUnk, 
            [In()]
            int dwImageHoleId);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void SetTextInHoleById(
            [In()]
            [MarshalAs(UnmanagedType.BStr)]
            string Text, 
            [In()]
            int dwTextHoleId);
        /// <summary>
        /// The by-name variants identify the hole with a BSTR name instead of the integer ID used
        /// by the by-ID variants.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void SetImageInHoleByName(
            [In()]
            [MarshalAs(UnmanagedType.IUnknown)]
            object pUnk, 
            [In()]
            [MarshalAs(UnmanagedType.BStr)]
            string HoleName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern void SetTextInHoleByName(
            [In()]
            [MarshalAs(UnmanagedType.BStr)]
            string Text, 
            [In()]
            [MarshalAs(UnmanagedType.BStr)]
            string HoleName);
        /// <summary>
        /// Sets all four crop values in one call. IEKCKioskEditInputCrop also exposes CropX, CropY,
        /// CropWidth and CropHeight as separate read/write properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        public virtual extern void SetInputCrop(
            [In()]
            double newX, 
            [In()]
            double newY, 
            [In()]
            double newW, 
            [In()]
            double newH);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(18)]
        public virtual extern void ResetCrop();
        /// <summary>
        /// index selects the composition entry; no bound is checked on the managed side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        [SpecialName()]
        public virtual extern double get_CompositionHeight(
            [In()]
            int index);
        /// <summary>
        /// The IUnknown result comes back as a COM wrapper object that the caller must cast to the
        /// interface it expects. It keeps a native reference until it is released or finalized.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(21)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object getActiveView(
            [In()]
            int nResWidth, 
            [In()]
            int nResHeight);
        /// <summary>
        /// profile and Label both cross as BSTRs. HasColorEffect takes a Label string, while
        /// RemoveCurrentColorEffect takes no argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        public virtual extern void ApplyColorEffect(
            [In()]
            [MarshalAs(UnmanagedType.BStr)]
            string profile, 
            [In()]
            [MarshalAs(UnmanagedType.BStr)]
            string Label);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(23)]
        public virtual extern void RemoveCurrentColorEffect();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(24)]
        public virtual extern bool HasColorEffect(
            [In()]
            [MarshalAs(UnmanagedType.BStr)]
            string Label);
        /// <summary>
        /// get_XLocation and get_YLocation take the same kind of index, so one location is read by
        /// passing one index to both.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(26)]
        [SpecialName()]
        public virtual extern double get_XLocation(
            [In()]
            int index);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(27)]
        [SpecialName()]
        public virtual extern double get_YLocation(
            [In()]
            int index);
        /// <summary>
        /// Explicit interface members such as this property are reachable only through an
        /// IEKCCreativeRendition reference, for example ((IEKCCreativeRendition)r).InternalID,
        /// never through the class type.
        /// </summary>
        extern string IEKCCreativeRendition.InternalID {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// A call through an IEKCCreativeRendition reference binds to this declaration, while a
        /// call on the class type binds to the public SetImageInHoleById above; both are extern.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCCreativeRendition.SetImageInHoleById(
            [In()]
            [MarshalAs(UnmanagedType.IUnknown)]
            object pUnk, 
            [In()]
            int dwImageHoleId);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCCreativeRendition.SetTextInHoleById(
            [In()]
            [MarshalAs(UnmanagedType.BStr)]
            string Text, 
            [In()]
            int dwTextHoleId);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCCreativeRendition.SetImageInHoleByName(
            [In()]
            [MarshalAs(UnmanagedType.IUnknown)]
            object pUnk, 
            [In()]
            [MarshalAs(UnmanagedType.BStr)]
            string HoleName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCCreativeRendition.SetTextInHoleByName(
            [In()]
            [MarshalAs(UnmanagedType.BStr)]
            string Text, 
            [In()]
            [MarshalAs(UnmanagedType.BStr)]
            string HoleName);
        /// <summary>
        /// Name, Id, priority, BMPPath, Type and the two hole counts are read-only here: they
        /// declare getters only, so the interface offers no way to assign them.
        /// </summary>
        extern string IEKCCreativeRendition.Name {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        extern string IEKCCreativeRendition.Id {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        extern int IEKCCreativeRendition.priority {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        extern string IEKCCreativeRendition.BMPPath {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        extern string IEKCCreativeRendition.Type {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        extern int IEKCCreativeRendition.NumImageHoles {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        extern int IEKCCreativeRendition.NumTextHoles {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// FRestricted marks this function in the type library as one that macro and scripting
        /// environments should not expose; it returns a plain int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        public virtual extern int GetImaTransform();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetDisplayName();
        /// <summary>
        /// The native GUID structure is marshaled into a System.Guid value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern System.Guid GetInstanceGuid();
        /// <summary>
        /// This explicit ControlName carries no DispId and binds only through an IImxTransform
        /// reference; the public ControlName above is the one with DispId 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IImxTransform.ControlName();
        /// <summary>
        /// Both accessors cross as BSTRs; the setter converts the managed string to a temporary
        /// BSTR for the call.
        /// </summary>
        extern string IImxTransform.ImageSource {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool IImxTransform.StatusOK();
        extern string IImxTransform.Label {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IImxTransform.DumpGraph(
            [In()]
            [MarshalAs(UnmanagedType.BStr)]
            string FileName);
        /// <summary>
        /// This Caching property takes no output index, unlike SetCaching and GetCaching. It is a
        /// separate member on IImxTransform.
        /// </summary>
        extern bool IImxTransform.Caching {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IImxTransform.SetCaching(
            [In()]
            int OutIdx, 
            [In()]
            bool CachingEnabled);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool IImxTransform.GetCaching(
            [In()]
            int OutIdx);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ImxColorSpace IImxTransform.GetColorSpace(
            [In()]
            int OutIdx);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ImxSpatialUnit IImxTransform.GetUnit(
            [In()]
            int OutIdx);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern double IImxTransform.GetWidth(
            [In()]
            int OutIdx);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern double IImxTransform.GetHeight(
            [In()]
            int OutIdx);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IImxTransform.GetNumResolutions(
            [In()]
            int OutIdx);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IImxTransform.GetHorzResolution(
            [In()]
            int OutIdx, 
            [In()]
            int ResIdx);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IImxTransform.GetVertResolution(
            [In()]
            int OutIdx, 
            [In()]
            int ResIdx);
        /// <summary>
        /// IImxCreativeMgmt2 mixes read/write properties (CreativeSizeExtension, CreativeFileName,
        /// UseCreativeCrop) with read-only ones that declare only a getter.
        /// </summary>
        extern string IImxCreativeMgmt2.CreativeSizeExtension {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        extern ImxColorSpace IImxCreativeMgmt2.CreativeBackgroundColor {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        extern string IImxCreativeMgmt2.CreativeFileName {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        extern bool IImxCreativeMgmt2.UseCreativeCrop {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        extern ImxCreativeType IImxCreativeMgmt2.CreativeType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        extern string IImxCreativeMgmt2.CreativeBaseName {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// Name, Id and priority repeat member names from IEKCCreativeRendition. Explicit
        /// implementation keeps the two sets apart, so the interface the caller casts to decides
        /// which declaration runs.
        /// </summary>
        extern string IImxCreativeMgmt2.Name {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        extern string IImxCreativeMgmt2.Id {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        extern int IImxCreativeMgmt2.priority {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// values is an out parameter, so the caller supplies a double variable and the native side
        /// writes through a pointer to it. brkPoint and numElements go in by value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddPreFilterBreakPoint(
            [In()]
            double brkPoint, 
            [In()]
            int numElements, 
            out double values);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ClearPrefilters();
        /// <summary>
        /// The ImxOrientation argument crosses COM as its underlying integer value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RotateComp(
            [In()]
            ImxOrientation newVal);
        /// <summary>
        /// The bool argument is marshaled as a VARIANT_BOOL, as for the other bool setters in this
        /// class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetToLuminance(
            [In()]
            bool newVal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DoProfileBeforeSharpenning(
            [In()]
            bool newVal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddSharpenning();
        /// <summary>
        /// The string argument is passed as a BSTR allocated for the call; a null string becomes a
        /// null BSTR. The same holds for SetCoring.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void LoadGainFunction(
            [In()]
            [MarshalAs(UnmanagedType.BStr)]
            string newVal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetCoring(
            [In()]
            [MarshalAs(UnmanagedType.BStr)]
            string newVal);
        /// <summary>
        /// The four crop properties are readable and writable only through an
        /// IEKCKioskEditInputCrop reference.
        /// </summary>
        extern double IEKCKioskEditInputCrop.CropX {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        extern double IEKCKioskEditInputCrop.CropY {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        extern double IEKCKioskEditInputCrop.CropWidth {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        extern double IEKCKioskEditInputCrop.CropHeight {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        /// <summary>
        /// This explicit SetInputCrop binds only through IEKCKioskEditInputCrop; callers on the
        /// class type reach the public SetInputCrop with DispId 17 instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCKioskEditInputCrop.SetInputCrop(
            [In()]
            double newX, 
            [In()]
            double newY, 
            [In()]
            double newW, 
            [In()]
            double newH);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCKioskEditInputCrop.ResetCrop();
        /// <summary>
        /// Both IEKCKioskCompositionSize and IEKCKioskCompositionSize2 declare a getter-only int
        /// indexer. Explicit implementation lets the two coexist on one class, reached as
        /// ((IEKCKioskCompositionSize)r)[i] or ((IEKCKioskCompositionSize2)r)[i].
        /// </summary>
        extern double IEKCKioskCompositionSize.this[
            [In()]
            int index] {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        extern double IEKCKioskCompositionSize2.this[
            [In()]
            int index] {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// A call through IEKCActiveViewEdit binds here rather than to the public getActiveView;
        /// the returned object is again a COM wrapper the caller must cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        extern object IEKCActiveViewEdit.getActiveView(
            [In()]
            int nResWidth, 
            [In()]
            int nResHeight);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCKioskEditColorEffect.ApplyColorEffect(
            [In()]
            [MarshalAs(UnmanagedType.BStr)]
            string profile, 
            [In()]
            [MarshalAs(UnmanagedType.BStr)]
            string Label);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCKioskEditColorEffect.RemoveCurrentColorEffect();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool IEKCKioskEditColorEffect.HasColorEffect(
            [In()]
            [MarshalAs(UnmanagedType.BStr)]
            string Label);
        /// <summary>
        /// This read/write path property is exposed only through IEKCKioskEditColorEffect, with
        /// both accessors crossing as BSTRs.
        /// </summary>
        extern string IEKCKioskEditColorEffect.ConnectionSpaceProfilePath {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// sFullPath is passed as a BSTR; nothing on the managed side checks that the path exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitTemplateFromFile(
            [In()]
            [MarshalAs(UnmanagedType.BStr)]
            string sFullPath);
        /// <summary>
        /// The returned BSTR is converted to a managed string and freed by the marshaler; a null
        /// BSTR arrives as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetTemplateFilePath();
    }
}
