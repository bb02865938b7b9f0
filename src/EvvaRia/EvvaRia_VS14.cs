/*
 * Declares managed wrappers and marshaling layouts for a COM type library, so .NET code can create
 * its native objects and exchange structures with them. The three classes are ComImport wrappers
 * whose extern members have no managed body: the runtime forwards each call to the COM object
 * created from the class Guid, passing strings as BSTR and objects as IDispatch, IUnknown or
 * VARIANT. The enums and sequential structs must match the native layouts byte for byte, because
 * values such as OUTPUT_RENDERER_DEVICE_CHARACTERISTICS cross the boundary by value.
 * _ProdRenditionEvents and the delegates below it describe the progress, completion and error
 * callbacks a client implements or subscribes to.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace EvvaRia {
    /// <summary>
    ///    A WELBEREXProductSelectionClass can be described as a WELBEREXProductSelection object.
    /// </summary>
    [ComImport, Guid("77B76CE3-50C7-11D3-8A3B-00104BA0B711"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    [DefaultMember("Item")]
    public class WELBEREXProductSelectionClass : IEKCProductSelectionDisp, WELBEREXProductSelection, IEKCProductSelection, IEKCProductSelection2, IEnumerable {
        /// <summary>
        /// Exposed under dispatch id 1 as well as through the vtable, so late-bound callers reach
        /// the same native method; the runtime supplies the body.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitObject();
        
        /// <summary>
        /// The VARIANT result arrives as a plain object whose runtime type depends on what the
        /// native side put in it, so callers must test or cast it; flags is passed through
        /// unchanged.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetItemsInSelection([In] int flags);

        /// <summary>
        /// Dispatch id 0 makes this the COM default member, and DefaultMember("Item") does the same
        /// for .NET late binding, so selection(i) and selection.Item(i) reach the same call; the
        /// result is an IDispatch wrapper typed as object.
        /// </summary>
        [DispId(0)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Item([In] int index);

        /// <summary>
        /// Explicit implementations answer calls made through an IEKCProductSelection reference;
        /// they cannot be called through a class-typed reference without a cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCProductSelection.InitObject();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCProductSelection.GetItemsInSelection([In] int flags);

        #region IEKCProductSelection Members

        /// <summary>
        /// Strings cross as BSTRs both ways: a managed string is converted to a BSTR on set, and
        /// the returned BSTR becomes a managed string on get.
        /// </summary>
        extern string IEKCProductSelection.CurrentQueryString {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        extern string IEKCProductSelection.CurrentDatabasePath {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        extern string IEKCProductSelection.DatabaseKPRFieldName {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Only a getter is declared, so Count cannot be assigned through either interface.
        /// </summary>
        extern int IEKCProductSelection.Count {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        extern object IEKCProductSelection.Item([In] int index);
        /// <summary>
        /// IEKCProductSelection2 is bound separately because each interface has its own vtable.
        /// Besides the members it shares with IEKCProductSelection, it adds _NewEnum and PathRoot.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCProductSelection2.InitObject();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCProductSelection2.GetItemsInSelection([In] int flags);
        extern string IEKCProductSelection2.CurrentQueryString {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        extern string IEKCProductSelection2.CurrentDatabasePath {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        extern string IEKCProductSelection2.DatabaseKPRFieldName {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        extern int IEKCProductSelection2.Count {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern object IEKCProductSelection2.Item([In] int index);
        /// <summary>
        /// Returns the enumerator as a raw IUnknown wrapper; managed callers usually iterate
        /// through GetEnumerator instead, which adapts it to IEnumerator.
        /// </summary>
        extern object IEKCProductSelection2._NewEnum {
            [return: MarshalAs(UnmanagedType.IUnknown)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// Read-write BSTR property, present only on the second interface.
        /// </summary>
        extern string IEKCProductSelection2.PathRoot {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Dispatch id -4 is DISPID_NEWENUM, the standard COM enumeration slot. The
        /// EnumeratorToEnumVariantMarshaler wraps the native IEnumVARIANT as an IEnumerator, which
        /// is what lets foreach run over the selection; the marshaler is named by its full assembly
        /// identity, so that assembly must load at run time.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();
        #endregion
    }


    /// <summary>
    ///    A WelberexCreativeSceneClass can be described as a WelberexCreativeScene object.
    /// </summary>
    [ComImport, Guid("D808F495-8438-11D4-BFAE-0004AC962330"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class WelberexCreativeSceneClass : IWelberexCreativeSceneDisp, WelberexCreativeScene, IWelberexCreativeScene {
        /// <summary>
        /// Returned as an untyped IUnknown wrapper; casting it to a COM interface makes the runtime
        /// QueryInterface the native object, and an unsupported interface makes the cast fail.
        /// </summary>
        [DispId(8)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object GetBackgroundLayer();

        /// <summary>
        /// The layer index is a 16-bit short, the same type as NumberForegroundLayers, so an int
        /// index needs an explicit cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object GetForegroundLayer([In] short layer);

        #region IWelberexCreativeScene Members

        /// <summary>
        /// Name, Id, priority, BMPPath and Type declare only getters, so scene metadata is
        /// read-only from managed code; PathName alone also has a setter.
        /// </summary>
        extern string IWelberexCreativeScene.Name {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        extern string IWelberexCreativeScene.Id {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        extern int IWelberexCreativeScene.priority {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        extern string IWelberexCreativeScene.BMPPath {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        extern string IWelberexCreativeScene.Type {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        extern string IWelberexCreativeScene.PathName {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        extern short IWelberexCreativeScene.NumberForegroundLayers {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Interface-side duplicates of the two public layer methods, so the same calls also work
        /// through an IWelberexCreativeScene reference.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern object IWelberexCreativeScene.GetBackgroundLayer();
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern object IWelberexCreativeScene.GetForegroundLayer([In] short layer);
        #endregion
    }


    /// <summary>
    ///    A WelberexDummyClass can be described as a WelberexDummy object.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), Guid("E6D26840-6F07-11D5-A5BC-0006297770B2")]
    public class WelberexDummyClass : IDummy, WelberexDummy {
        /// <summary>
        /// The structure is passed by value, so the whole marshaled
        /// OUTPUT_RENDERER_DEVICE_CHARACTERISTICS, including every fixed array at its declared
        /// length, is copied to native memory for the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void XXXX([In, ComAliasName("EvvaRia.OUTPUT_RENDERER_DEVICE_CHARACTERISTICS")] OUTPUT_RENDERER_DEVICE_CHARACTERISTICS x);
    }

    /// <summary>
    ///    enumeration MEDIA_SIZE
    /// </summary>
    public enum MEDIA_SIZE {
        /// <summary>
        /// Values are explicit and run 0 to 22 without gaps; the number is what crosses the COM
        /// boundary, so renumbering a member changes which native size is meant.
        /// </summary>
        SIZE_UNDEFINED = 0,
        SIZE_A = 1,
        SIZE_A4 = 2,
        SIZE_A_SPECIAL = 3,
        SIZE_A4_SPECIAL = 4,
        SIZE_CID = 5,
        SIZE_A_XLONG = 6,
        SIZE_A4_XLONG = 7,
        SIZE_CID_XLONG = 8,
        SIZE_FIVE_BY_SEVEN = 9,
        SIZE_24_BY_20 = 10,
        SIZE_36_BY_24 = 11,
        SIZE_3_5_INCH_ROLL = 12,
        SIZE_4_INCH_ROLL = 13,
        SIZE_5_INCH_ROLL = 14,
        SIZE_6_INCH_ROLL = 15,
        SIZE_8_INCH_ROLL = 16,
        SIZE_10_INCH_ROLL = 17,
        SIZE_11_INCH_ROLL = 18,
        SIZE_12_INCH_ROLL = 19,
        SIZE_20_INCH_ROLL = 20,
        SIZE_A6_L = 21,
        SIZE_A7_S = 22,
    }
    /// <summary>
    ///    enumeration ODC_PAGE_OVERSPRAY_UNIT
    /// </summary>
    public enum ODC_PAGE_OVERSPRAY_UNIT {
        /// <summary>
        /// Tells how the matching overspray float is read: an amount of 5.0 means five pixels with
        /// ODC_OVERSPRAY_PIXELS but five percent with ODC_OVERSPRAY_PERCENT.
        /// </summary>
        ODC_OVERSPRAY_PIXELS = 0,
        ODC_OVERSPRAY_PERCENT = 1,
    }
    /// <summary>
    ///    enumeration OUTPUT_DEVICE_CAPABILITIES
    /// </summary>
    public enum OUTPUT_DEVICE_CAPABILITIES {
        /// <summary>
        /// These are sequential codes 0 to 13, not bit flags (3 is not 1 OR 2), so several
        /// capabilities are listed as separate entries of the Capabilities array, not combined into
        /// one value.
        /// </summary>
        ODC_NONE = 0,
        ODC_OVERSPRAY = 1,
        ODC_RESIZE = 2,
        ODC_SHARPEN = 3,
        ODC_CENTER = 4,
        ODC_ADDRESSABLE_BUFFER = 5,
        ODC_CLEAR_BUFFER = 6,
        ODC_BACKGROUND_COLOR = 7,
        ODC_ROTATE_90 = 8,
        ODC_ROTATE_180 = 9,
        ODC_ROTATE_270 = 10,
        ODC_VERTICAL_MIRROR = 11,
        ODC_HORIZONTAL_MIRROR = 12,
        ODC_NEGATE = 13,
    }
    /// <summary>
    ///    Structure OUTPUT_RENDERER_DEVICE_CHARACTERISTICS
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct OUTPUT_RENDERER_DEVICE_CHARACTERISTICS {
        /// <summary>
        /// 0x20 is 32 UTF-16 code units, 64 bytes stored inline; when marshaling to native, a
        /// managed array of any other length makes the runtime throw ArgumentException.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public ushort[] wpDeviceModel;
        
        public uint dwHorizontalPixelsRequired;
        
        public uint dwVerticalPixelsRequired;
        
        public COM_UNITOFMEASURE ResolutionUnit;
        
        public float fVerticalDots;
        
        public float fHorizontalDots;
        
        /// <summary>
        /// 0x201 is 513 code units, 1026 bytes; that is not a multiple of four, so Pack=4 may
        /// insert padding before the four-byte ImageFormat.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x201)]
        public ushort[] wpColorProfile;
        
        /// <summary>
        /// Stored as the enum's underlying int, so the native side receives the raw
        /// ValidGARTELIOFormat number.
        /// </summary>
        public ValidGARTELIOFormat ImageFormat;
        
        public float fHorizontalOversprayAmount;
        
        public ODC_PAGE_OVERSPRAY_UNIT HorizontalOversprayUnits;
        
        public float fVerticalOversprayAmount;
        
        public ODC_PAGE_OVERSPRAY_UNIT VerticalOversprayUnits;
        
        /// <summary>
        /// Always marshaled as 100 four-byte enum values, 400 bytes; the array length is fixed and
        /// says nothing about how many entries hold data, which dwNumCapabilities, the next field,
        /// records.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=100)]
        public OUTPUT_DEVICE_CAPABILITIES[] Capabilities;
        
        public uint dwNumCapabilities;
        
        public COM_ROTATION ImageSweepOrientation;
        
        /// <summary>
        /// Declared as int, not bool, so it crosses as a plain four-byte value with no boolean
        /// conversion.
        /// </summary>
        public int bVAxisMirror;
        
        /// <summary>
        /// 1024 bytes of inline trailing space that keep the managed size equal to the native one;
        /// the array must still be allocated at full length before marshaling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x400)]
        public byte[] reserved;
    }
    /// <summary>
    ///    Structure OUTPUT_RENDER_JOB_INFO
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct OUTPUT_RENDER_JOB_INFO {
        /// <summary>
        /// A 16-byte GUID first, so with Pack=4 PageID sits at offset 16 and ImageID at 20.
        /// </summary>
        public Guid JobID;
        
        public uint PageID;
        
        public uint ImageID;
        
        /// <summary>
        /// 0x200 is 512 UTF-16 code units, 1024 bytes, starting at offset 24.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x200)]
        public ushort[] ClientJobString;
        
        /// <summary>
        /// Unsigned here, while the _ProdRenditionEvents callbacks take an int cookie; an unchecked
        /// cast turns a uint such as 3000000000 into -1294967296.
        /// </summary>
        public uint dwEventCookie;
        
        public uint dwErrorCookie;
        
        /// <summary>
        /// 100 raw bytes always marshaled in full; the array carries no length, and the count sits
        /// in dwRenderIDBytes, declared right after it.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=100)]
        public byte[] RenderID;
        public uint dwRenderIDBytes;

        /// <summary>
        /// 0x401 is 1025 code units, 2050 bytes; as with every embedded array here, a managed array
        /// of another length fails to marshal.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x401)]
        public ushort[] wpImageFilePath;
        
        public float fHorizontalOutputSize;
        
        public float fVerticalOutputSize;
        
        public COM_UNITOFMEASURE PageDimensionUnits;
        
        public COM_ROTATION Rotation;
        
        public int bOverspray;
        
        /// <summary>
        /// Embedded inline rather than as a pointer, so this structure's marshaled size includes
        /// all of the nested structure's fixed arrays.
        /// </summary>
        [ComAliasName("EvvaRia.OUTPUT_RENDERER_DEVICE_CHARACTERISTICS")]
        public OUTPUT_RENDERER_DEVICE_CHARACTERISTICS DeviceCharacteristics;
        
        /// <summary>
        /// Like the other b-prefixed fields, an int that crosses without bool conversion.
        /// </summary>
        public int bHAxisMirrored;
        
        public int bVAxisMirrored;
        
        public int bNegatePixels;
        
        public uint dwBarCodeNumber;
        
        /// <summary>
        /// 0x3f0 is 1008 bytes of inline trailing space.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x3f0)]
        public byte[] reserved;
    }
    /// <summary>
    ///    enumeration ValidGARTELIOFormat
    /// </summary>
    public enum ValidGARTELIOFormat {
        /// <summary>
        /// Values 0 to 35 are explicit and contiguous; the native side sees only the number, never
        /// the member name.
        /// </summary>
        TALNORIO_DIB = 0,
        TALNORIO_PHOTOCD_YCC = 1,
        TALNORIO_RGB_PLANAR_8BITPERCHANNEL = 2,
        TALNORIO_RGB_PIXEL_8BITPERCHANNEL = 3,
        TALNORIO_RGB_PIXEL_12BITPERCHANNEL = 4,
        TALNORIO_CMY_PLANAR_8BITPERCHANNEL = 5,
        TALNORIO_CMY_PIXEL_8BITPERCHANNEL = 6,
        TALNORIO_CMYK_PLANAR_8BITPERCHANNEL = 7,
        TALNORIO_CMYK_PIXEL_8BITPERCHANNEL = 8,
        TALNORIO_CMYK_LINE_1BITPERCHANNEL = 9,
        TALNORIO_INTERLEAVED_YCC_8BITPERCHANNEL_WITHCOMIMAGEHEADER = 10,
        TALNORIO_PLANAR_YCC_8BITPERCHANNEL_WITHCOMIMAGEHEADER = 11,
        TALNORIO_CMY_LINE_1BITPERCHANNEL = 12,
        TALNORIO_JPEG = 13,
        TALNORIO_FLASHPIX = 14,
        TALNORIO_HSTC_YCC = 15,
        TALNORIO_RGB_PIXEL_10BITPERCHANNEL = 16,
        TALNORIO_OS2_DIB = 17,
        TALNORIO_WAV = 18,
        TALNORIO_RGB_LINE_8BITPERCHANNEL = 19,
        TALNORIO_NON_NATIVE = 20,
        TALNORIO_EI100_TIF = 21,
        TALNORIO_NCC_ORDER_FILE = 22,
        TALNORIO_BMP = 23,
        TALNORIO_RGB_PIXEL_14BITPERCHANNEL = 24,
        TALNORIO_RGB_LINE_12BITPERCHANNEL = 25,
        TALNORIO_RGBA_PIXEL_12BITPERCHANNEL = 26,
        TALNORIO_RGB_PIXEL_16BITPERCHANNEL = 27,
        TALNORIO_YCRCB = 28,
        TALNORIO_RGB_PLANAR_12BITPERCHANNEL = 29,
        TALNORIO_TIFF = 30,
        TALNORIO_BGR_PLANAR_8BITPERCHANNEL = 31,
        TALNORIO_ADOBERGB = 32,
        TALNORIO_RGB_STRIP_8BITPERCHANNEL = 33,
        TALNORIO_ADOBERGB_STRIP_8BITPERCHANNEL = 34,
        TALNORIO_DIB_NO_HEADER = 35,
    }
    /// <summary>
    ///    Structure _FILETIME
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct _FILETIME {
        /// <summary>
        /// The Windows FILETIME split into two 32-bit halves; the full 64-bit value is
        /// ((ulong)dwHighDateTime &lt;&lt; 32) | dwLowDateTime, so high 1 and low 0 give
        /// 4294967296, and DateTime.FromFileTimeUtc accepts that value as a long.
        /// </summary>
        public uint dwLowDateTime;
        
        public uint dwHighDateTime;
    }
    /// <summary>
    ///    Structure _LARGE_INTEGER
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct _LARGE_INTEGER {
        /// <summary>
        /// A single 64-bit field with Pack=8 gives an 8-byte structure holding the full signed
        /// value.
        /// </summary>
        public long QuadPart;
    }
    /// <summary>
    ///    dispinterface _ProdRenditionEvents
    /// </summary>
    [ComImport, Guid("9249D5E0-5C7A-11D2-8031-006008AEC83C"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _ProdRenditionEvents {
        /// <summary>
        /// The source calls each callback through IDispatch by the ids 1 to 6, so changing an id
        /// breaks delivery; Progress passes the percentage as a 16-bit short next to the
        /// operation's cookie.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Progress([In] int EventCookie, [In] short sPercent);

        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OperationStart([In] int EventCookie);
       
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(3)]
        void OperationComplete([In] int EventCookie);


        [DispId(4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OperationCompleteWithError([In] int EventCookie);

        /// <summary>
        /// Passes the parts of a COM error as separate arguments: short Number, int Scode, BSTR
        /// Description, Source and HelpFile, and int HelpContext.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Error([In] int EventCookie, [In] short Number, [In, MarshalAs(UnmanagedType.BStr)] string Description, [In] int Scode, [In, MarshalAs(UnmanagedType.BStr)] string Source, [In, MarshalAs(UnmanagedType.BStr)] string HelpFile, [In] int HelpContext);

        /// <summary>
        /// Reports completion with a HOP_PRINT_JOB_COMPLETION_STATUS value and a BSTR user name,
        /// delivered by dispatch id 6.
        /// </summary>
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PrintJobComplete([In] int EventCookie, [In] HOP_PRINT_JOB_COMPLETION_STATUS printJobCompletionStatus, [In, MarshalAs(UnmanagedType.BStr)] string PPUserName);
    }
    
    /// <summary>
    ///    Structure ``MIDL___MIDL_itf_StickerPics_0002_0164_0067``
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct __MIDL___MIDL_itf_StickerPics_0002_0164_0067 {
        /// <summary>
        /// Field for field the same types, order, array lengths and packing as
        /// OUTPUT_RENDERER_DEVICE_CHARACTERISTICS, so both marshal to the same layout; they are
        /// still distinct types, and converting one to the other means copying each field.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public ushort[] wpDeviceModel;
        public uint dwHorizontalPixelsRequired;
        public uint dwVerticalPixelsRequired;
        public COM_UNITOFMEASURE ResolutionUnit;
        public float fVerticalDots;
        public float fHorizontalDots;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x201)]
        public ushort[] wpColorProfile;
        public ValidGARTELIOFormat ImageFormat;
        public float fHorizontalOversprayAmount;
        public ODC_PAGE_OVERSPRAY_UNIT HorizontalOversprayUnits;
        public float fVerticalOversprayAmount;
        public ODC_PAGE_OVERSPRAY_UNIT VerticalOversprayUnits;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=100)]
        public OUTPUT_DEVICE_CAPABILITIES[] Capabilities;
        public uint dwNumCapabilities;
        public COM_ROTATION ImageSweepOrientation;
        public int bVAxisMirror;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x400)]
        public byte[] reserved;
    }

    /// <summary>
    /// Each delegate repeats the parameter list of one _ProdRenditionEvents method exactly, so one
    /// handler can be attached per callback; ComVisible(false) keeps these types out of COM export.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ProdRenditionEvents_ErrorEventHandler([In] int EventCookie, [In] short Number, [In, MarshalAs(UnmanagedType.BStr)] string Description, [In] int Scode, [In, MarshalAs(UnmanagedType.BStr)] string Source, [In, MarshalAs(UnmanagedType.BStr)] string HelpFile, [In] int HelpContext);
    
    /// <summary>
    /// Same single int cookie as OperationComplete.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ProdRenditionEvents_OperationCompleteEventHandler([In] int EventCookie);
    
    [ComVisible(false)]
    public delegate void _ProdRenditionEvents_OperationCompleteWithErrorEventHandler([In] int EventCookie);
    
    [ComVisible(false)]
    public delegate void _ProdRenditionEvents_OperationStartEventHandler([In] int EventCookie);
    
    /// <summary>
    /// Matches PrintJobComplete, including the BSTR marshaling of the user name.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ProdRenditionEvents_PrintJobCompleteEventHandler([In] int EventCookie, [In] HOP_PRINT_JOB_COMPLETION_STATUS printJobCompletionStatus, [In, MarshalAs(UnmanagedType.BStr)] string PPUserName);
    
    /// <summary>
    /// Matches Progress: the cookie plus a 16-bit percentage.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ProdRenditionEvents_ProgressEventHandler([In] int EventCookie, [In] short sPercent);
    /// <summary>
    ///    Structure _ULARGE_INTEGER
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct _ULARGE_INTEGER {
        /// <summary>
        /// Unsigned counterpart of _LARGE_INTEGER: one 64-bit field, 8 bytes with Pack=8.
        /// </summary>
        public ulong QuadPart;
    }
}
