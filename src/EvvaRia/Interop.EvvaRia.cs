/*
 * Wraps one COM class so managed code can fill image and text holes, read hole geometry, text
 * styling and output settings, set JPEG quantization tables, persist to a stream, and start or
 * cancel fulfillment. Every member is extern with InternalCall, so the runtime creates the native
 * object from the class Guid and forwards each call to it, raising failing HRESULTs as exceptions.
 * One native object answers through many interfaces, so values such as NumCopies appear both as
 * public members and as explicit implementations. Several properties that are read-only on earlier
 * interfaces become writable only through IEKCProductInformation2 and 3. The event source
 * interface names are NUL-separated and end in a double NUL.
 */
namespace EvvaRia {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// WELBEREXProductRenditionClass
    /// </summary>
    [ComSourceInterfaces(
        "EvvaRia._ProdRenditionEvents" +
        "\0" +
        "EvvaRia.IEKCOutputEventSink" +
        "\0" +
        "EvvaRia.IEKCOutputRenditionEvents" +
        "\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(((short)(2)))]
    [Guid("BB5A6950-935B-11D1-A00B-00609753E52B")]
    [ComImport()]
    public class WELBEREXProductRenditionClass : 
        IEKCProdRenditionDisp, 
        WELBEREXProductRendition, 
        _ProdRenditionEvents_Event, 
        IEKCProdRendition, 
        IEKCProdRendition2, 
        IImxImaWrapper, 
        IEKCProductInformation, 
        IEKCProductInformation2, 
        IEKCProductInformation3, 
        IEKCOutputRendition, 
        IEKCRenditionPersist, 
        IEKCOutputRenditionSetup, 
        IEKCOutputRenditionSetup2, 
        IEKCOutputRenditionInformation, 
        IEKCTextHoleInfo, 
        IEKCTemplateControl, 
        IPersistWithImgChainClone, 
        IEKCJpegCompressSetup, 
        IEKCProductImageDataInfo, 
        IEKCRenditionTuning, 
        IEKCOutputEventSink_Event, 
        IEKCOutputRenditionEvents_Event {
        
        /// <summary>
        /// DispId 0 makes this the default member for IDispatch callers, so a late-bound call that
        /// names no member resolves here. The BSTR the object returns is copied into a managed
        /// string, and a null BSTR comes back as null. These signatures do not preserve HRESULTs,
        /// so a failure code from the object surfaces as an exception, not as a return value; the
        /// same holds for every member of the class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ControlName();
        
        /// <summary>
        /// Places an image into the hole with this numeric id. The object is marshaled as a raw
        /// IUnknown, so either a managed object or an RCW from another COM call can be passed, and
        /// the native side decides which interfaces it queries for. The same call is also declared
        /// on IEKCProdRendition, IEKCProdRendition2, IEKCOutputRenditionSetup and
        /// IEKCOutputRenditionSetup2. Whichever interface the call goes through, it reaches this
        /// same native object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void SetImageInHoleById([In] [MarshalAs(UnmanagedType.IUnknown)] object pUnk, [In] int dwImageHoleId);
        
        /// <summary>
        /// The text comes first and the hole id second, the reverse of how a caller usually reads
        /// them, so swapping the arguments does not compile only when the types differ, which they
        /// do here. A null string crosses as a null BSTR, and the object decides how to treat it.
        /// The id follows the object's own numbering, as returned by GetTextHoleId.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void SetTextInHoleById([In] [MarshalAs(UnmanagedType.BStr)] string Text, [In] int dwTextHoleId);
        
        /// <summary>
        /// By-name form of SetImageInHoleById: the hole is chosen by its name string instead of an
        /// id. The name crosses as a BSTR, so it is matched, or rejected, by the object and not by
        /// any managed check. A name the object does not know comes back as an exception only if
        /// the object reports a failing HRESULT for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void SetImageInHoleByName([In] [MarshalAs(UnmanagedType.IUnknown)] object pUnk, [In] [MarshalAs(UnmanagedType.BStr)] string HoleName);
        
        /// <summary>
        /// By-name form of SetTextInHoleById. For text holes, GetAllTextHoleNames lists the names
        /// and GetTextHoleId turns a name into an id, so a caller can mix the two addressing styles
        /// against the same hole.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern void SetTextInHoleByName([In] [MarshalAs(UnmanagedType.BStr)] string Text, [In] [MarshalAs(UnmanagedType.BStr)] string HoleName);
        
        /// <summary>
        /// The int is the method's declared result value, not an HRESULT. The wrapper has already
        /// turned failure codes into exceptions, so this number carries only what the object
        /// chooses to report on success.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern int EndTheProduct();
        
        /// <summary>
        /// The four image-hole geometry getters each take one hole id and return a float. The
        /// object defines the units. The same four values can also be read through
        /// IEKCProdRendition, IEKCProdRendition2 and the three IEKCProductInformation interfaces.
        /// The native side decides what happens for an id outside its holes, and a failing HRESULT
        /// arrives as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        public virtual extern float GetImageHoleXOrigin([In] int nImageHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        public virtual extern float GetImageHoleYOrigin([In] int nImageHoleId);
        
        /// <summary>
        /// Width and height are read in separate calls. If the hole changes between the two calls,
        /// for example after a new template is loaded, a caller can read a pair of values that do
        /// not belong together.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        public virtual extern float GetImageHoleWidth([In] int nImageHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        public virtual extern float GetImageHoleHeight([In] int nImageHoleId);
        
        /// <summary>
        /// Each of the three SetToOriginal calls takes no arguments and matches by name one of the
        /// three string properties, TALNORIOClassId, HostName and ExportPath. These are the string
        /// properties that IEKCProdRendition lets callers set. The properties themselves are
        /// reachable only through the explicit interface implementations further down, not as
        /// public members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(32)]
        public virtual extern void SetToOriginalTALNORIOClassId();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(33)]
        public virtual extern void SetToOriginalHostName();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(34)]
        public virtual extern void SetToOriginalExportPath();
        
        /// <summary>
        /// Returns how many images the object reports for one image hole, as an int.
        /// GetImageInHoleById returns a single IUnknown per hole, so this count is the only member
        /// here that reports a hole holding more than one image.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(42)]
        public virtual extern int GetNumImagesInHole([In] int nImageHoleId);
        
        /// <summary>
        /// UnmanagedType.Struct on an object return means the value arrives as a VARIANT and is
        /// converted to whatever managed type it carries. A VARIANT holding a SAFEARRAY becomes a
        /// managed array, so callers should check the runtime type before casting instead of
        /// assuming a particular element type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(43)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetAllImageHoles();
        
        /// <summary>
        /// Same VARIANT return as GetAllImageHoles, but for text holes. The managed type of the
        /// result again depends on what the object stores in the VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(44)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetAllTextHoles();
        
        /// <summary>
        /// Loads quantization table number tableNo from the named file. The table number is a
        /// short, so values above 32767 cannot be passed at all, and any tighter range is enforced
        /// by the object. The same call is also declared on IEKCJpegCompressSetup, next to
        /// QuantTableType and CompressQuality.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(55)]
        public virtual extern void AddQuantTableViaFile([In] short tableNo, [In] [MarshalAs(UnmanagedType.BStr)] string FileName);
        
        /// <summary>
        /// Memory counterpart of AddQuantTableViaFile. QuantSafeArray is passed as a VARIANT, so a
        /// managed array is wrapped as a SAFEARRAY inside it. The quality value is a short, and
        /// bForceBaseline crosses as a COM VARIANT_BOOL, with true becoming -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(56)]
        public virtual extern void AddQuantTableViaMemory([In] short tableNo, [In] [MarshalAs(UnmanagedType.Struct)] object QuantSafeArray, [In] short quality, [In] bool bForceBaseline);
        
        /// <summary>
        /// Maps an image id to its name. GetImageId does the reverse mapping, and GetAllImageNames
        /// returns every name in one VARIANT. All three, together with NumImages, are also declared
        /// on IEKCProductImageDataInfo.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(62)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetImageName([In] int nImageId);
        
        /// <summary>
        /// The result is a VARIANT converted to a managed object, typically an array when the
        /// object returns a SAFEARRAY. The element type is set by the object, not by this
        /// declaration.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(63)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetAllImageNames();
        
        /// <summary>
        /// Converts a name to an int id. The object alone decides the result, or the exception, for
        /// a name it does not hold.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(64)]
        public virtual extern int GetImageId([In] [MarshalAs(UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// Takes the same three arguments as Fulfill: an IUnknown, refiid passed as a BSTR string
        /// rather than a Guid, and an order id string. Because refiid is text, any check of its
        /// format happens in the object, not in the marshaler.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65)]
        public virtual extern void QueueFulfill([In] [MarshalAs(UnmanagedType.IUnknown)] object pUnk, [In] [MarshalAs(UnmanagedType.BStr)] string refiid, [In] [MarshalAs(UnmanagedType.BStr)] string OrderId);
        
        /// <summary>
        /// Takes no arguments and returns nothing. Whatever it produces is visible only through the
        /// object's other members or through the declared event source interfaces.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(66)]
        public virtual extern void CompleteFulfill();
        
        /// <summary>
        /// Returns a COM IStream as an interface pointer wrapped in an RCW. Both flags cross as
        /// VARIANT_BOOL. The object sets where the stream's seek pointer sits on return.
        /// SaveAndClone, further down, works the other way round: it writes into a caller-supplied
        /// IStream, with a flag named fClearDirty instead of these two.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(67)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IStream PersistRenditionToStream([In] bool bIncludeClsid, [In] bool bCloneAnyImgChains);
        
        /// <summary>
        /// Reverse of SetImageInHoleById. A null IUnknown pointer from the object becomes null. Any
        /// other pointer becomes an RCW that callers cast to the interface they need, and that cast
        /// performs a QueryInterface on the returned object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(68)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object GetImageInHoleById([In] int dwImageHoleId);
        
        /// <summary>
        /// Reverse of SetTextInHoleById: reads the text the object holds for a text hole id as a
        /// managed string. A null BSTR comes back as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(69)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetTextInHoleById([In] int dwTextHoleId);
        
        /// <summary>
        /// By-name counterpart of GetImageInHoleById, with the same null and RCW handling for the
        /// returned IUnknown.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(70)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object GetImageInHoleByName([In] [MarshalAs(UnmanagedType.BStr)] string HoleName);
        
        /// <summary>
        /// By-name counterpart of GetTextInHoleById. The name crosses as a BSTR and the text comes
        /// back as one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(71)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetTextInHoleByName([In] [MarshalAs(UnmanagedType.BStr)] string HoleName);
        
        /// <summary>
        /// Loads a template from a full path given as a BSTR. GetTemplateFilePath reads a path
        /// back. Both are also declared on IEKCTemplateControl.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(77)]
        public virtual extern void InitTemplateFromFile([In] [MarshalAs(UnmanagedType.BStr)] string sFullPath);
        
        /// <summary>
        /// Returns the template path as the object reports it. Whether that matches the exact
        /// string passed to InitTemplateFromFile is up to the object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(78)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetTemplateFilePath();
        
        /// <summary>
        /// The text-hole geometry getters mirror the image-hole ones: one float per call for an id.
        /// They are also declared on IEKCTextHoleInfo, which adds NumTextHoles, a count the public
        /// members do not expose.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(80)]
        public virtual extern float GetTextHoleXOrigin([In] int nTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(81)]
        public virtual extern float GetTextHoleYOrigin([In] int nTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(82)]
        public virtual extern float GetTextHoleWidth([In] int nTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(83)]
        public virtual extern float GetTextHoleHeight([In] int nTextHoleId);
        
        /// <summary>
        /// Id-to-name lookup for text holes. GetTextHoleId maps the other way, and
        /// GetAllTextHoleNames returns the full set in one VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(84)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetTextHoleName([In] int nTextHoleId);
        
        /// <summary>
        /// VARIANT return; when the object supplies a SAFEARRAY, it arrives as a managed array.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(85)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetAllTextHoleNames();
        
        /// <summary>
        /// The foreground colour comes back one channel per call, as separate ints, so building a
        /// colour takes three calls. The channels are declared in the order red, blue, green, and
        /// DispIds 86 to 88 follow that order, not red, green, blue. Late-bound callers that assume
        /// consecutive RGB DispIds therefore read the wrong channel.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(86)]
        public virtual extern int GetTextHoleFgRed([In] int nTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(87)]
        public virtual extern int GetTextHoleFgBlue([In] int nTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(88)]
        public virtual extern int GetTextHoleFgGreen([In] int nTextHoleId);
        
        /// <summary>
        /// The background channels repeat the same red, blue, green order, with DispIds 89 to 91.
        /// The int return type does not limit the value to a byte, so any range check belongs to
        /// the caller or the object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(89)]
        public virtual extern int GetTextHoleBgRed([In] int nTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(90)]
        public virtual extern int GetTextHoleBgBlue([In] int nTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91)]
        public virtual extern int GetTextHoleBgGreen([In] int nTextHoleId);
        
        /// <summary>
        /// The font name comes back as a BSTR copied into a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(92)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetTextHoleFontName([In] int nTextHoleId);
        
        /// <summary>
        /// Justification is returned as a float, not an enum, so its meaning per value is set by
        /// the object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(93)]
        public virtual extern float GetTextHoleJustification([In] int nTextHoleId);
        
        /// <summary>
        /// Italic, bold and underline each cross as VARIANT_BOOL and are converted to bool. Any
        /// nonzero value from the object reads as true.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(94)]
        public virtual extern bool GetTextItalic([In] int nTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(95)]
        public virtual extern bool GetTextBold([In] int nTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(96)]
        public virtual extern bool GetTextUnderline([In] int nTextHoleId);
        
        /// <summary>
        /// Returns the ImxOrientation enum. A value outside its named members still converts
        /// without error, because C# enums accept any value of their underlying type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(97)]
        public virtual extern ImxOrientation GetTextOrientation([In] int nTextHoleId);
        
        /// <summary>
        /// Takes a text hole id and returns a string, like GetTextInHoleById. Whether the two ever
        /// differ for the same hole is decided by the object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(98)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetCurrentText([In] int nTextHoleId);
        
        /// <summary>
        /// Maps a text hole name to its int id, for use with the id-based getters and setters
        /// above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(99)]
        public virtual extern int GetTextHoleId([In] [MarshalAs(UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// Same argument list as QueueFulfill. The OrderId argument matches by name the read-only
        /// OrderId property of IEKCOutputRendition, where this method is also declared.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(100)]
        public virtual extern void Fulfill([In] [MarshalAs(UnmanagedType.IUnknown)] object pUnk, [In] [MarshalAs(UnmanagedType.BStr)] string refiid, [In] [MarshalAs(UnmanagedType.BStr)] string OrderId);
        
        /// <summary>
        /// Takes no arguments and returns nothing; it is the public counterpart of
        /// IEKCOutputRendition.Cancel.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(101)]
        public virtual extern void Cancel();
        
        // IEKCProdRendition
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IEKCProdRendition.ControlName();
        
        /// <summary>
        /// Explicit implementations from here on are reachable only through a cast to the named
        /// interface, such as ((IEKCProdRendition)obj). That cast performs a QueryInterface on the
        /// native object and throws InvalidCastException if the object does not support the
        /// interface. These members carry no DispId because they are called through the interface's
        /// vtable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCProdRendition.SetImageInHoleById([In] [MarshalAs(UnmanagedType.IUnknown)] object pUnk, [In] int dwImageHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCProdRendition.SetTextInHoleById([In] [MarshalAs(UnmanagedType.BStr)] string Text, [In] int dwTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCProdRendition.SetImageInHoleByName([In] [MarshalAs(UnmanagedType.IUnknown)] object pUnk, [In] [MarshalAs(UnmanagedType.BStr)] string HoleName);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCProdRendition.SetTextInHoleByName([In] [MarshalAs(UnmanagedType.BStr)] string Text, [In] [MarshalAs(UnmanagedType.BStr)] string HoleName);
        
        /// <summary>
        /// Short copy count, readable and writable through this interface, IEKCProdRendition2 and
        /// both IEKCOutputRenditionSetup interfaces. Because it is a short, counts above 32767
        /// cannot be passed, and any tighter limit is the object's to enforce.
        /// </summary>
        extern short IEKCProdRendition.NumCopies {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// Interface-typed counterpart of the public EndTheProduct; its int is also a result value,
        /// not an HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IEKCProdRendition.EndTheProduct();
        
        /// <summary>
        /// Read-only hole counts. The ids accepted by the hole getters and setters follow the
        /// object's numbering, which this declaration does not fix to zero-based or one-based.
        /// </summary>
        extern int IEKCProdRendition.NumImageHoles {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern int IEKCProdRendition.NumTextHoles {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern float IEKCProdRendition.GetImageHoleXOrigin([In] int nImageHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern float IEKCProdRendition.GetImageHoleYOrigin([In] int nImageHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern float IEKCProdRendition.GetImageHoleWidth([In] int nImageHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern float IEKCProdRendition.GetImageHoleHeight([In] int nImageHoleId);
        
        /// <summary>
        /// Read-only through IEKCProdRendition, IEKCProdRendition2 and IEKCProductInformation.
        /// IEKCProductInformation2 and 3 add a setter, so code that must change OverSpray has to
        /// cast to one of those two.
        /// </summary>
        extern bool IEKCProdRendition.OverSpray {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// MediaId follows the same pattern: get-only here and writable only on
        /// IEKCProductInformation2 and 3.
        /// </summary>
        extern int IEKCProdRendition.MediaId {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The crop box ratio is a float, get-only on this interface and writable on
        /// IEKCProductInformation2 and 3.
        /// </summary>
        extern float IEKCProdRendition.DefaultCropBoxRatio {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The output resolution is a float, get-only here and writable on IEKCProductInformation2
        /// and 3.
        /// </summary>
        extern float IEKCProdRendition.OutputResolution {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Get-only on every interface that declares it, including IEKCProductImageDataInfo.
        /// </summary>
        extern int IEKCProdRendition.NumImages {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Page width and height are get-only on every interface that declares them, so the page
        /// size can be read but not set through this wrapper.
        /// </summary>
        extern float IEKCProdRendition.PageWidth {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern float IEKCProdRendition.PageHeight {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Get-only here. OutputType becomes writable through IEKCProductInformation2 and 3.
        /// </summary>
        extern string IEKCProdRendition.OutputType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// ExportType is get-only here and writable through IEKCProductInformation2 and 3, unlike
        /// ExportPath just below, which this interface can already set.
        /// </summary>
        extern string IEKCProdRendition.ExportType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Writable on every interface that declares it. SetToOriginalExportPath on the same
        /// interface matches this property by name.
        /// </summary>
        extern string IEKCProdRendition.ExportPath {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Writable here, with SetToOriginalTALNORIOClassId next to it by name. The value crosses
        /// as a BSTR in both directions.
        /// </summary>
        extern string IEKCProdRendition.TALNORIOClassId {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Get-only here and writable through IEKCProductInformation2 and 3.
        /// </summary>
        extern string IEKCProdRendition.PrinterType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Writable here, with SetToOriginalHostName matching it by name.
        /// </summary>
        extern string IEKCProdRendition.HostName {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// SortValue and PadSize below are get-only here and writable through
        /// IEKCProductInformation2 and 3.
        /// </summary>
        extern int IEKCProdRendition.SortValue {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern int IEKCProdRendition.PadSize {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Writable on every interface that declares it, as a VARIANT_BOOL.
        /// </summary>
        extern bool IEKCProdRendition.MirrorFlag {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// Get-only here. LaminateFlag becomes writable through IEKCProductInformation2 and 3.
        /// </summary>
        extern bool IEKCProdRendition.LaminateFlag {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// MediaType and MediaSize are get-only on every interface that declares them, so MediaId
        /// is the only writable media value.
        /// </summary>
        extern HOP_MEDIA_TYPE IEKCProdRendition.MediaType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern MEDIA_SIZE IEKCProdRendition.MediaSize {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCProdRendition.SetToOriginalTALNORIOClassId();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCProdRendition.SetToOriginalHostName();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCProdRendition.SetToOriginalExportPath();
        
        /// <summary>
        /// Name and Id are get-only strings on every interface that declares them.
        /// </summary>
        extern string IEKCProdRendition.Name {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern string IEKCProdRendition.Id {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// BMPPath and LargeBMPPath are get-only strings that the object reports. Nothing in this
        /// class writes them.
        /// </summary>
        extern string IEKCProdRendition.BMPPath {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern string IEKCProdRendition.LargeBMPPath {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Get-only here. InterleaveDirection, LenticularResolution and LenticularPitch all become
        /// writable through IEKCProductInformation2 and 3.
        /// </summary>
        extern ImxInterleaveDirection IEKCProdRendition.InterleaveDirection {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern float IEKCProdRendition.LenticularResolution {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern float IEKCProdRendition.LenticularPitch {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Interface-typed counterpart of the public GetNumImagesInHole, taking the same image hole
        /// id.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IEKCProdRendition.GetNumImagesInHole([In] int nImageHoleId);
        
        /// <summary>
        /// The VARIANT return follows the same conversion rules as the public GetAllImageHoles.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCProdRendition.GetAllImageHoles();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCProdRendition.GetAllTextHoles();
        
        // IEKCProdRendition2
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IEKCProdRendition2.ControlName();
        
        /// <summary>
        /// IEKCProdRendition2 repeats the members of IEKCProdRendition with the same access and
        /// adds OutputNotificationLevel. Each member is a separate explicit implementation, so a
        /// call through either interface goes through that interface's own vtable to the same
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCProdRendition2.SetImageInHoleById([In] [MarshalAs(UnmanagedType.IUnknown)] object pUnk, [In] int dwImageHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCProdRendition2.SetTextInHoleById([In] [MarshalAs(UnmanagedType.BStr)] string Text, [In] int dwTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCProdRendition2.SetImageInHoleByName([In] [MarshalAs(UnmanagedType.IUnknown)] object pUnk, [In] [MarshalAs(UnmanagedType.BStr)] string HoleName);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCProdRendition2.SetTextInHoleByName([In] [MarshalAs(UnmanagedType.BStr)] string Text, [In] [MarshalAs(UnmanagedType.BStr)] string HoleName);
        
        /// <summary>
        /// Same short copy count as IEKCProdRendition.NumCopies, reached through this interface's
        /// slot.
        /// </summary>
        extern short IEKCProdRendition2.NumCopies {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IEKCProdRendition2.EndTheProduct();
        
        extern int IEKCProdRendition2.NumImageHoles {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern int IEKCProdRendition2.NumTextHoles {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern float IEKCProdRendition2.GetImageHoleXOrigin([In] int nImageHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern float IEKCProdRendition2.GetImageHoleYOrigin([In] int nImageHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern float IEKCProdRendition2.GetImageHoleWidth([In] int nImageHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern float IEKCProdRendition2.GetImageHoleHeight([In] int nImageHoleId);
        
        /// <summary>
        /// Still get-only on this interface. Only IEKCProductInformation2 and 3 can set OverSpray.
        /// </summary>
        extern bool IEKCProdRendition2.OverSpray {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern int IEKCProdRendition2.MediaId {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern float IEKCProdRendition2.DefaultCropBoxRatio {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern float IEKCProdRendition2.OutputResolution {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern int IEKCProdRendition2.NumImages {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern float IEKCProdRendition2.PageWidth {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern float IEKCProdRendition2.PageHeight {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern string IEKCProdRendition2.OutputType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern string IEKCProdRendition2.ExportType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Writable here too, like ExportPath on IEKCProdRendition.
        /// </summary>
        extern string IEKCProdRendition2.ExportPath {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        extern string IEKCProdRendition2.TALNORIOClassId {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        extern string IEKCProdRendition2.PrinterType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern string IEKCProdRendition2.HostName {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        extern int IEKCProdRendition2.SortValue {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern int IEKCProdRendition2.PadSize {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Writable, as on IEKCProdRendition.
        /// </summary>
        extern bool IEKCProdRendition2.MirrorFlag {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern bool IEKCProdRendition2.LaminateFlag {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern HOP_MEDIA_TYPE IEKCProdRendition2.MediaType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern MEDIA_SIZE IEKCProdRendition2.MediaSize {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCProdRendition2.SetToOriginalTALNORIOClassId();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCProdRendition2.SetToOriginalHostName();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCProdRendition2.SetToOriginalExportPath();
        
        extern string IEKCProdRendition2.Name {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern string IEKCProdRendition2.Id {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern string IEKCProdRendition2.BMPPath {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern string IEKCProdRendition2.LargeBMPPath {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Get-only here, as on IEKCProdRendition.
        /// </summary>
        extern ImxInterleaveDirection IEKCProdRendition2.InterleaveDirection {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern float IEKCProdRendition2.LenticularResolution {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern float IEKCProdRendition2.LenticularPitch {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IEKCProdRendition2.GetNumImagesInHole([In] int nImageHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCProdRendition2.GetAllImageHoles();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCProdRendition2.GetAllTextHoles();
        
        /// <summary>
        /// Declared only on IEKCProdRendition2, so it can be read or set only after a cast to that
        /// interface. It is typed by the COM_HOP_EVENT_NOTIFICATION_LEVEL enum. Any effect it has
        /// on the events from the declared source interfaces is decided by the object.
        /// </summary>
        extern COM_HOP_EVENT_NOTIFICATION_LEVEL IEKCProdRendition2.OutputNotificationLevel {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        // IImxImaWrapper
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        public virtual extern int GetImaTransform();
        
        /// <summary>
        /// IImxImaWrapper members are public virtual, so they can be called on the class without a
        /// cast. GetImaTransform, just above, is marked FRestricted in the type library, which
        /// keeps it out of scripting and macro callers, and it returns a plain int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetDisplayName();
        
        /// <summary>
        /// Returns a System.Guid built from the GUID structure the object supplies at call time. It
        /// is not the constant in the class's Guid attribute.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern System.Guid GetInstanceGuid();
        
        // IEKCProductInformation
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCProductInformation.GetAllImageHoles();
        
        /// <summary>
        /// IEKCProductInformation carries the layout and output settings without the hole setters,
        /// NumCopies or EndTheProduct. Its properties have the same access as on IEKCProdRendition.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCProductInformation.GetAllTextHoles();
        
        extern int IEKCProductInformation.NumImageHoles {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern int IEKCProductInformation.NumTextHoles {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern float IEKCProductInformation.GetImageHoleXOrigin([In] int nImageHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern float IEKCProductInformation.GetImageHoleYOrigin([In] int nImageHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern float IEKCProductInformation.GetImageHoleWidth([In] int nImageHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern float IEKCProductInformation.GetImageHoleHeight([In] int nImageHoleId);
        
        /// <summary>
        /// Get-only on this interface as well.
        /// </summary>
        extern bool IEKCProductInformation.OverSpray {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern int IEKCProductInformation.MediaId {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern float IEKCProductInformation.DefaultCropBoxRatio {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern float IEKCProductInformation.OutputResolution {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern int IEKCProductInformation.NumImages {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern float IEKCProductInformation.PageWidth {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern float IEKCProductInformation.PageHeight {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern string IEKCProductInformation.OutputType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern string IEKCProductInformation.ExportType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Writable here, as on IEKCProdRendition.
        /// </summary>
        extern string IEKCProductInformation.ExportPath {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        extern string IEKCProductInformation.TALNORIOClassId {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        extern string IEKCProductInformation.PrinterType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern string IEKCProductInformation.HostName {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        extern int IEKCProductInformation.SortValue {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern int IEKCProductInformation.PadSize {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Writable here, as everywhere it is declared.
        /// </summary>
        extern bool IEKCProductInformation.MirrorFlag {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern bool IEKCProductInformation.LaminateFlag {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern HOP_MEDIA_TYPE IEKCProductInformation.MediaType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern MEDIA_SIZE IEKCProductInformation.MediaSize {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCProductInformation.SetToOriginalTALNORIOClassId();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCProductInformation.SetToOriginalHostName();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCProductInformation.SetToOriginalExportPath();
        
        extern string IEKCProductInformation.Name {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern string IEKCProductInformation.Id {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern string IEKCProductInformation.BMPPath {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern string IEKCProductInformation.LargeBMPPath {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern ImxInterleaveDirection IEKCProductInformation.InterleaveDirection {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern float IEKCProductInformation.LenticularResolution {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern float IEKCProductInformation.LenticularPitch {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Same image-count query as on the other rendition interfaces.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IEKCProductInformation.GetNumImagesInHole([In] int nImageHoleId);
        
        // IEKCProductInformation2
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCProductInformation2.GetAllImageHoles();
        
        /// <summary>
        /// IEKCProductInformation2 adds setters to OverSpray, MediaId, DefaultCropBoxRatio,
        /// OutputResolution, OutputType, ExportType, PrinterType, SortValue, PadSize, LaminateFlag,
        /// InterleaveDirection, LenticularResolution and LenticularPitch. It also adds the members
        /// from ExportFileName onward.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCProductInformation2.GetAllTextHoles();
        
        extern int IEKCProductInformation2.NumImageHoles {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern int IEKCProductInformation2.NumTextHoles {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern float IEKCProductInformation2.GetImageHoleXOrigin([In] int nImageHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern float IEKCProductInformation2.GetImageHoleYOrigin([In] int nImageHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern float IEKCProductInformation2.GetImageHoleWidth([In] int nImageHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern float IEKCProductInformation2.GetImageHoleHeight([In] int nImageHoleId);
        
        /// <summary>
        /// First interface where OverSpray can be written. The bool crosses as VARIANT_BOOL.
        /// </summary>
        extern bool IEKCProductInformation2.OverSpray {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// Writable here. MediaType and MediaSize stay get-only, so this int id is the only media
        /// setting that can be written.
        /// </summary>
        extern int IEKCProductInformation2.MediaId {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// Writable float. Any range the ratio must keep is checked, if at all, by the object.
        /// </summary>
        extern float IEKCProductInformation2.DefaultCropBoxRatio {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// Writable float resolution. Zero or negative values pass the marshaler unchanged, so any
        /// check belongs to the object.
        /// </summary>
        extern float IEKCProductInformation2.OutputResolution {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern int IEKCProductInformation2.NumImages {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern float IEKCProductInformation2.PageWidth {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern float IEKCProductInformation2.PageHeight {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Writable here, unlike on the earlier interfaces.
        /// </summary>
        extern string IEKCProductInformation2.OutputType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Writable here, like ExportPath.
        /// </summary>
        extern string IEKCProductInformation2.ExportType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        extern string IEKCProductInformation2.ExportPath {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        extern string IEKCProductInformation2.TALNORIOClassId {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// PrinterType can be written only through this interface and IEKCProductInformation3.
        /// </summary>
        extern string IEKCProductInformation2.PrinterType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        extern string IEKCProductInformation2.HostName {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// SortValue is writable here, as an int.
        /// </summary>
        extern int IEKCProductInformation2.SortValue {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// PadSize is writable here, as an int.
        /// </summary>
        extern int IEKCProductInformation2.PadSize {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern bool IEKCProductInformation2.MirrorFlag {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// LaminateFlag is writable from this interface on.
        /// </summary>
        extern bool IEKCProductInformation2.LaminateFlag {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern HOP_MEDIA_TYPE IEKCProductInformation2.MediaType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern MEDIA_SIZE IEKCProductInformation2.MediaSize {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCProductInformation2.SetToOriginalTALNORIOClassId();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCProductInformation2.SetToOriginalHostName();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCProductInformation2.SetToOriginalExportPath();
        
        extern string IEKCProductInformation2.Name {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern string IEKCProductInformation2.Id {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern string IEKCProductInformation2.BMPPath {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern string IEKCProductInformation2.LargeBMPPath {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Writable ImxInterleaveDirection. Any value of the enum's underlying type passes the
        /// marshaler.
        /// </summary>
        extern ImxInterleaveDirection IEKCProductInformation2.InterleaveDirection {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// The lenticular resolution and pitch, just below, are writable floats from this interface
        /// on.
        /// </summary>
        extern float IEKCProductInformation2.LenticularResolution {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern float IEKCProductInformation2.LenticularPitch {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IEKCProductInformation2.GetNumImagesInHole([In] int nImageHoleId);
        
        /// <summary>
        /// Get-only on both IEKCProductInformation2 and 3, even though ExportPath and ExportType
        /// can be written. The file name it reports comes from the object.
        /// </summary>
        extern string IEKCProductInformation2.ExportFileName {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Writable IEKCDiwRenderingPauseType value. PauseAfterRenderingFlag, below, has the same
        /// type and access.
        /// </summary>
        extern IEKCDiwRenderingPauseType IEKCProductInformation2.PauseBeforeRenderingFlag {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern IEKCDiwRenderingPauseType IEKCProductInformation2.PauseAfterRenderingFlag {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// Writable float. It crosses as a 32-bit float, so it carries float precision only.
        /// </summary>
        extern float IEKCProductInformation2.ScaleFactorForRender {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// A CLSID held as a BSTR rather than a Guid. The marshaler passes the text as is, so any
        /// format check happens in the object.
        /// </summary>
        extern string IEKCProductInformation2.OutputRenditionCLSID {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Writable bool, crossing as VARIANT_BOOL.
        /// </summary>
        extern bool IEKCProductInformation2.CopiesIntoMultipleJobs {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// Writable HOP_PAPER_CUT_TYPE enum value.
        /// </summary>
        extern HOP_PAPER_CUT_TYPE IEKCProductInformation2.PaperCutType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// The only double-typed member in the class. It crosses as a 64-bit float without
        /// conversion.
        /// </summary>
        extern double IEKCProductInformation2.RibbonBarCode {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        // IEKCProductInformation3
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCProductInformation3.GetAllImageHoles();
        
        /// <summary>
        /// IEKCProductInformation3 declares the same members with the same access as
        /// IEKCProductInformation2, each again as its own explicit implementation. A caller holding
        /// either interface can therefore set the same properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCProductInformation3.GetAllTextHoles();
        
        extern int IEKCProductInformation3.NumImageHoles {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern int IEKCProductInformation3.NumTextHoles {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern float IEKCProductInformation3.GetImageHoleXOrigin([In] int nImageHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern float IEKCProductInformation3.GetImageHoleYOrigin([In] int nImageHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern float IEKCProductInformation3.GetImageHoleWidth([In] int nImageHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern float IEKCProductInformation3.GetImageHoleHeight([In] int nImageHoleId);
        
        /// <summary>
        /// Writable here, as on IEKCProductInformation2.
        /// </summary>
        extern bool IEKCProductInformation3.OverSpray {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern int IEKCProductInformation3.MediaId {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern float IEKCProductInformation3.DefaultCropBoxRatio {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern float IEKCProductInformation3.OutputResolution {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern int IEKCProductInformation3.NumImages {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern float IEKCProductInformation3.PageWidth {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern float IEKCProductInformation3.PageHeight {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Writable here, as on IEKCProductInformation2.
        /// </summary>
        extern string IEKCProductInformation3.OutputType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        extern string IEKCProductInformation3.ExportType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        extern string IEKCProductInformation3.ExportPath {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        extern string IEKCProductInformation3.TALNORIOClassId {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        extern string IEKCProductInformation3.PrinterType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        extern string IEKCProductInformation3.HostName {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        extern int IEKCProductInformation3.SortValue {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern int IEKCProductInformation3.PadSize {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern bool IEKCProductInformation3.MirrorFlag {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern bool IEKCProductInformation3.LaminateFlag {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern HOP_MEDIA_TYPE IEKCProductInformation3.MediaType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern MEDIA_SIZE IEKCProductInformation3.MediaSize {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCProductInformation3.SetToOriginalTALNORIOClassId();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCProductInformation3.SetToOriginalHostName();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCProductInformation3.SetToOriginalExportPath();
        
        extern string IEKCProductInformation3.Name {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern string IEKCProductInformation3.Id {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern string IEKCProductInformation3.BMPPath {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern string IEKCProductInformation3.LargeBMPPath {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern ImxInterleaveDirection IEKCProductInformation3.InterleaveDirection {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern float IEKCProductInformation3.LenticularResolution {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern float IEKCProductInformation3.LenticularPitch {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IEKCProductInformation3.GetNumImagesInHole([In] int nImageHoleId);
        
        /// <summary>
        /// Get-only here as well.
        /// </summary>
        extern string IEKCProductInformation3.ExportFileName {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern IEKCDiwRenderingPauseType IEKCProductInformation3.PauseBeforeRenderingFlag {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern IEKCDiwRenderingPauseType IEKCProductInformation3.PauseAfterRenderingFlag {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern float IEKCProductInformation3.ScaleFactorForRender {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern string IEKCProductInformation3.OutputRenditionCLSID {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        extern bool IEKCProductInformation3.CopiesIntoMultipleJobs {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern HOP_PAPER_CUT_TYPE IEKCProductInformation3.PaperCutType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// The same 64-bit value as IEKCProductInformation2.RibbonBarCode, reached through this
        /// interface's slot.
        /// </summary>
        extern double IEKCProductInformation3.RibbonBarCode {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        // IEKCOutputRendition
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCOutputRendition.Fulfill([In] [MarshalAs(UnmanagedType.IUnknown)] object pUnk, [In] [MarshalAs(UnmanagedType.BStr)] string refiid, [In] [MarshalAs(UnmanagedType.BStr)] string OrderId);
        
        /// <summary>
        /// IEKCOutputRendition holds Fulfill, Cancel and OrderId. Its Fulfill and Cancel are the
        /// interface-typed counterparts of the public methods of the same names.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCOutputRendition.Cancel();
        
        /// <summary>
        /// The only place OrderId can be read. It is get-only, and a null BSTR comes back as null.
        /// </summary>
        extern string IEKCOutputRendition.OrderId {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        // IEKCRenditionPersist
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern IStream IEKCRenditionPersist.PersistRenditionToStream([In] bool bIncludeClsid, [In] bool bCloneAnyImgChains);
        
        // IEKCOutputRenditionSetup
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCOutputRenditionSetup.SetImageInHoleById([In] [MarshalAs(UnmanagedType.IUnknown)] object pUnk, [In] int dwImageHoleId);
        
        /// <summary>
        /// IEKCOutputRenditionSetup is the narrowest setup interface: the four hole setters,
        /// NumCopies and the two hole counts. IEKCOutputRenditionSetup2 adds the four matching hole
        /// getters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCOutputRenditionSetup.SetTextInHoleById([In] [MarshalAs(UnmanagedType.BStr)] string Text, [In] int dwTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCOutputRenditionSetup.SetImageInHoleByName([In] [MarshalAs(UnmanagedType.IUnknown)] object pUnk, [In] [MarshalAs(UnmanagedType.BStr)] string HoleName);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCOutputRenditionSetup.SetTextInHoleByName([In] [MarshalAs(UnmanagedType.BStr)] string Text, [In] [MarshalAs(UnmanagedType.BStr)] string HoleName);
        
        /// <summary>
        /// Same copy count and short range as on the rendition interfaces.
        /// </summary>
        extern short IEKCOutputRenditionSetup.NumCopies {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// Get-only hole counts, as elsewhere.
        /// </summary>
        extern int IEKCOutputRenditionSetup.NumImageHoles {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern int IEKCOutputRenditionSetup.NumTextHoles {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        // IEKCOutputRenditionSetup2
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCOutputRenditionSetup2.SetImageInHoleById([In] [MarshalAs(UnmanagedType.IUnknown)] object pUnk, [In] int dwImageHoleId);
        
        /// <summary>
        /// Setup2 repeats the setters of IEKCOutputRenditionSetup with the same argument order,
        /// text or image first and the hole second.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCOutputRenditionSetup2.SetTextInHoleById([In] [MarshalAs(UnmanagedType.BStr)] string Text, [In] int dwTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCOutputRenditionSetup2.SetImageInHoleByName([In] [MarshalAs(UnmanagedType.IUnknown)] object pUnk, [In] [MarshalAs(UnmanagedType.BStr)] string HoleName);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCOutputRenditionSetup2.SetTextInHoleByName([In] [MarshalAs(UnmanagedType.BStr)] string Text, [In] [MarshalAs(UnmanagedType.BStr)] string HoleName);
        
        /// <summary>
        /// Same copy count, reached through this interface.
        /// </summary>
        extern short IEKCOutputRenditionSetup2.NumCopies {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern int IEKCOutputRenditionSetup2.NumImageHoles {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern int IEKCOutputRenditionSetup2.NumTextHoles {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The hole getters below exist on this interface but not on IEKCOutputRenditionSetup. A
        /// caller that must read holes back has to cast to Setup2 or use the public members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        extern object IEKCOutputRenditionSetup2.GetImageInHoleById([In] int dwImageHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IEKCOutputRenditionSetup2.GetTextInHoleById([In] int dwTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        extern object IEKCOutputRenditionSetup2.GetImageInHoleByName([In] [MarshalAs(UnmanagedType.BStr)] string HoleName);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IEKCOutputRenditionSetup2.GetTextInHoleByName([In] [MarshalAs(UnmanagedType.BStr)] string HoleName);
        
        // IEKCOutputRenditionInformation
        
        extern int IEKCOutputRenditionInformation.NumberOfOutputUnits {
            // Get-only int count read from the object.
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Destination and Layout are get-only strings that the object reports.
        /// </summary>
        extern string IEKCOutputRenditionInformation.Destination {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern string IEKCOutputRenditionInformation.Layout {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// A COM property that takes a parameter, exposed in C# as an interface indexer and read as
        /// ((IEKCOutputRenditionInformation)obj)[n]. The int goes in, and the result comes back as
        /// an IDispatch pointer wrapped in an object. Callers cast it or use late binding, and the
        /// object decides what it returns for a given n.
        /// </summary>
        extern object IEKCOutputRenditionInformation.this[[In] int NumOfPixelsMaxInLargerDimension] {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// Get-only string named Type. Here it names an interface member, not System.Type.
        /// </summary>
        extern string IEKCOutputRenditionInformation.Type {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        // IEKCTextHoleInfo
        
        extern int IEKCTextHoleInfo.NumTextHoles {
            // IEKCTextHoleInfo groups the text hole queries that are also public, plus
            // NumTextHoles, which is declared here and on the rendition interfaces but has no
            // public member.
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern float IEKCTextHoleInfo.GetTextHoleXOrigin([In] int nTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern float IEKCTextHoleInfo.GetTextHoleYOrigin([In] int nTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern float IEKCTextHoleInfo.GetTextHoleWidth([In] int nTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern float IEKCTextHoleInfo.GetTextHoleHeight([In] int nTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IEKCTextHoleInfo.GetTextHoleName([In] int nTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCTextHoleInfo.GetAllTextHoleNames();
        
        /// <summary>
        /// Colour channels use the same red, blue, green declaration order as the public getters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IEKCTextHoleInfo.GetTextHoleFgRed([In] int nTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IEKCTextHoleInfo.GetTextHoleFgBlue([In] int nTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IEKCTextHoleInfo.GetTextHoleFgGreen([In] int nTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IEKCTextHoleInfo.GetTextHoleBgRed([In] int nTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IEKCTextHoleInfo.GetTextHoleBgBlue([In] int nTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IEKCTextHoleInfo.GetTextHoleBgGreen([In] int nTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IEKCTextHoleInfo.GetTextHoleFontName([In] int nTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern float IEKCTextHoleInfo.GetTextHoleJustification([In] int nTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool IEKCTextHoleInfo.GetTextItalic([In] int nTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool IEKCTextHoleInfo.GetTextBold([In] int nTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool IEKCTextHoleInfo.GetTextUnderline([In] int nTextHoleId);
        
        /// <summary>
        /// Same ImxOrientation return as the public GetTextOrientation.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ImxOrientation IEKCTextHoleInfo.GetTextOrientation([In] int nTextHoleId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IEKCTextHoleInfo.GetCurrentText([In] int nTextHoleId);
        
        /// <summary>
        /// Name-to-id lookup for text holes through this interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IEKCTextHoleInfo.GetTextHoleId([In] [MarshalAs(UnmanagedType.BStr)] string Name);
        
        // IEKCTemplateControl
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCTemplateControl.InitTemplateFromFile([In] [MarshalAs(UnmanagedType.BStr)] string sFullPath);
        
        /// <summary>
        /// Interface-typed path getter. The public GetTemplateFilePath is its counterpart.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IEKCTemplateControl.GetTemplateFilePath();
        
        // IPersistWithImgChainClone
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SaveAndClone([In] [MarshalAs(UnmanagedType.Interface)] IStream pstm, [In] bool fClearDirty);
        
        // IEKCJpegCompressSetup
        
        extern IEKCQuantTableType IEKCJpegCompressSetup.QuantTableType {
            // Writable IEKCQuantTableType value. It sits next to the two table loaders, and the
            // object decides how it interacts with them.
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// Interface-typed form of AddQuantTableViaFile, with the same short table number.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCJpegCompressSetup.AddQuantTableViaFile([In] short tableNo, [In] [MarshalAs(UnmanagedType.BStr)] string FileName);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IEKCJpegCompressSetup.AddQuantTableViaMemory([In] short tableNo, [In] [MarshalAs(UnmanagedType.Struct)] object QuantSafeArray, [In] short quality, [In] bool bForceBaseline);
        
        /// <summary>
        /// Writable short quality value. The marshaler does not range-check it, so limits are the
        /// object's to enforce.
        /// </summary>
        extern short IEKCJpegCompressSetup.CompressQuality {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        // IEKCProductImageDataInfo
        
        extern int IEKCProductImageDataInfo.NumImages {
            // Image data interface. NumImages here is get-only, like the product NumImages
            // properties.
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Maps an image id to its name, as the public GetImageName does.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IEKCProductImageDataInfo.GetImageName([In] int nImageId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCProductImageDataInfo.GetAllImageNames();
        
        /// <summary>
        /// Maps a name back to an int id.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IEKCProductImageDataInfo.GetImageId([In] [MarshalAs(UnmanagedType.BStr)] string Name);
        
        // IEKCRenditionTuning
        
        extern bool IEKCRenditionTuning.MinimizeProgressEvents {
            // Writable bool, crossing as VARIANT_BOOL. The object decides its effect on progress
            // events.
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// Writable bool. The object decides any effect on the cloning flags of
        /// PersistRenditionToStream and SaveAndClone.
        /// </summary>
        extern bool IEKCRenditionTuning.MinimizeCloning {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    }
}
