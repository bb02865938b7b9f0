/*
 * Maps CTS XML to objects through XmlSerializer. A Canvas root holds repeated Layer elements plus
 * an ordered mix of MetaDatum and Xformlist elements, and each Layer carries one Image or Text
 * child and an optional Mask. Most settings are attributes: numeric and colour values stay as the
 * strings in the file, while enum attributes are matched by member name, so renaming a member
 * changes the XML text. Where a DefaultValue equals the field initializer, that value is left out
 * on write and an absent attribute reads back as it. Text keeps style flags in three states so
 * that an unset flag differs from an explicit No.
 */
namespace Velneto.RetailPlatform.Imaging.Common.CTS {
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    /// <summary>
    /// Members have implicit values NOP 0, RCW 1, RCCW 2 and PortraitProduct 3. XmlSerializer reads
    /// and writes them by exact member name, so a file containing PortraitProduct parses only
    /// because that member exists; unknown text makes deserialization fail.
    /// </summary>
    public enum AutoReorientAggOrientation {
        NOP,
        RCW,
        RCCW,
        /// <summary>As the canvas preview (011) writes its CTS file.</summary>
        PortraitProduct,
    }
    
    /// <summary>
    /// Yes is 0 and No is 1, so a field of this type with no initializer starts as Yes.
    /// </summary>
    public enum GreyScaleUse121Optimization {
        Yes,
        No,
    }
    
    /// <summary>
    /// As with the other two-member switches here, the attribute text must be exactly Yes or No;
    /// other text, such as lower-case yes, fails deserialization.
    /// </summary>
    public enum GreyScaleClipping {
        Yes,
        No,
    }
    
    /// <summary>
    /// Because this is an enum and not bool, the XML text is Yes or No rather than true or false.
    /// </summary>
    public enum GreyScaleSameAsInput {
        Yes,
        No,
    }
    
    /// <summary>
    /// Yes has value 0, so default(GreyScaleUseIntegerArith) is Yes.
    /// </summary>
    public enum GreyScaleUseIntegerArith {
        Yes,
        No,
    }
    
    /// <summary>
    /// Casting 0 gives Yes and 1 gives No. Reordering the two members would swap the meaning of any
    /// stored integer, but not of XML text, which goes by name.
    /// </summary>
    public enum DrawRectBevel {
        Yes,
        No,
    }
    
    /// <summary>
    /// Yes 0, No 1; an uninitialized field reads Yes.
    /// </summary>
    public enum DrawRectOffset {
        Yes,
        No,
    }
    
    /// <summary>
    /// Yes 0, No 1, matched in XML by exact name.
    /// </summary>
    public enum DrawRectOutside {
        Yes,
        No,
    }
    
    /// <summary>
    /// Yes is the zero value, so a new field of this type holds Yes until set.
    /// </summary>
    public enum DustRemovalRestrictedColor {
        Yes,
        No,
    }
    
    /// <summary>
    /// Yes 0, No 1; the two values are kept by name in XML and by number in memory.
    /// </summary>
    public enum BlemishRemovalRestrictedColor {
        Yes,
        No,
    }
    
    /// <summary>
    /// Yes 0, No 1; default(DateRemovalRestrictedColor) is Yes.
    /// </summary>
    public enum DateRemovalRestrictedColor {
        Yes,
        No,
    }
    
    /// <summary>
    /// Nearest 0, Bilinear 1, Bicubic 2, so default(AffineResamplingType) is Nearest.
    /// </summary>
    public enum AffineResamplingType {
        Nearest,
        Bilinear,
        Bicubic,
    }
    
    /// <summary>
    /// There are 34 members, from ImaSRGBColorSpace 0 through Null 33. The zero value is a real
    /// colour space, so Canvas.colorSpace needs its Null initializer to start unset.
    /// </summary>
    public enum CanvasColorSpace {
        ImaSRGBColorSpace,
        ImaROMMColorSpace,
        ImaRPDColorSpace,
        ImaRIMRGBColorSpace,
        ImaLumColorSpace,
        ImaNIF8BitColorSpace,
        ImaNIFPColorSpace,
        ImaNIFColorSpace,
        ImaCIEXYZColorSpace,
        ImaPCSXYZColorSpace,
        ImaTSpaceColorSpace,
        ImaUSpaceColorSpace,
        ImaCMYColorSpace,
        ImaCMYKColorSpace,
        ImaRIMMColorSpace,
        ImaERIMMColorSpace,
        ImaPCSCIELABColorSpace,
        ImaRGBColorSpace,
        ImaRGBAColorSpace,
        ImaGenericColorSpace,
        ImaNormalizedColorSpace,
        ImaFpxYCCColorSpace,
        ImaFpxYCCAColorSpace,
        ImaFpxLumColorSpace,
        ImaFpxLumAColorSpace,
        ImaFpxRGBColorSpace,
        ImaFpxRGBAColorSpace,
        ImaFpxYCbCrColorSpace,
        ImaFpxYCbCrAColorSpace,
        ImaPCDYCCColorSpace,
        ImaPCDLumColorSpace,
        ImaPCDRGBColorSpace,
        ImaYCbCrColorSpace,
        Null,
    }
    
    /// <summary>
    /// Holds the same 34 names and values as CanvasColorSpace but is a distinct type. Converting
    /// between the two needs a cast or a parse by name, and either gives the same member because
    /// the lists line up.
    /// </summary>
    public enum CanvasInputColorSpace {
        ImaSRGBColorSpace,
        ImaROMMColorSpace,
        ImaRPDColorSpace,
        ImaRIMRGBColorSpace,
        ImaLumColorSpace,
        ImaNIF8BitColorSpace,
        ImaNIFPColorSpace,
        ImaNIFColorSpace,
        ImaCIEXYZColorSpace,
        ImaPCSXYZColorSpace,
        ImaTSpaceColorSpace,
        ImaUSpaceColorSpace,
        ImaCMYColorSpace,
        ImaCMYKColorSpace,
        ImaRIMMColorSpace,
        ImaERIMMColorSpace,
        ImaPCSCIELABColorSpace,
        ImaRGBColorSpace,
        ImaRGBAColorSpace,
        ImaGenericColorSpace,
        ImaNormalizedColorSpace,
        ImaFpxYCCColorSpace,
        ImaFpxYCCAColorSpace,
        ImaFpxLumColorSpace,
        ImaFpxLumAColorSpace,
        ImaFpxRGBColorSpace,
        ImaFpxRGBAColorSpace,
        ImaFpxYCbCrColorSpace,
        ImaFpxYCbCrAColorSpace,
        ImaPCDYCCColorSpace,
        ImaPCDLumColorSpace,
        ImaPCDRGBColorSpace,
        ImaYCbCrColorSpace,
        Null,
    }
    
    /// <summary>
    /// Adds sRGB as 34, after Null. sRGB and ImaSRGBColorSpace (0) are different values with
    /// different XML text, so a comparison against one does not match the other.
    /// </summary>
    public enum CanvasOutputColorSpace {
        ImaSRGBColorSpace,
        ImaROMMColorSpace,
        ImaRPDColorSpace,
        ImaRIMRGBColorSpace,
        ImaLumColorSpace,
        ImaNIF8BitColorSpace,
        ImaNIFPColorSpace,
        ImaNIFColorSpace,
        ImaCIEXYZColorSpace,
        ImaPCSXYZColorSpace,
        ImaTSpaceColorSpace,
        ImaUSpaceColorSpace,
        ImaCMYColorSpace,
        ImaCMYKColorSpace,
        ImaRIMMColorSpace,
        ImaERIMMColorSpace,
        ImaPCSCIELABColorSpace,
        ImaRGBColorSpace,
        ImaRGBAColorSpace,
        ImaGenericColorSpace,
        ImaNormalizedColorSpace,
        ImaFpxYCCColorSpace,
        ImaFpxYCCAColorSpace,
        ImaFpxLumColorSpace,
        ImaFpxLumAColorSpace,
        ImaFpxRGBColorSpace,
        ImaFpxRGBAColorSpace,
        ImaFpxYCbCrColorSpace,
        ImaFpxYCbCrAColorSpace,
        ImaPCDYCCColorSpace,
        ImaPCDLumColorSpace,
        ImaPCDRGBColorSpace,
        ImaYCbCrColorSpace,
        Null,
        /// <summary>As the canvas preview (011) writes its CTS file.</summary>
        sRGB,
    }
    
    /// <summary>
    /// Yes 0, No 1, OperatorSet 2. Canvas.Render has no initializer, so it starts at Yes, which
    /// also equals its DefaultValue.
    /// </summary>
    public enum CanvasRender {
        Yes,
        No,
        /// <summary>As the canvas preview (011) writes its CTS file.</summary>
        OperatorSet,
    }
    
    /// <summary>
    /// I 0, M 1, pixels 2, Inches 3. Names are matched case-sensitively, so the file text must be
    /// pixels in lower case, and Inches is a separate value from I.
    /// </summary>
    public enum CanvasUnitOfMeasure {
        I,
        M,
        /// <summary>Pixels (of the canvas's PixelsPerUnit), as the ISI order converter writes its CTS files.</summary>
        pixels,
        /// <summary>As the canvas preview (011) writes its CTS file.</summary>
        Inches,
    }

    /// <summary>
    /// Yes 0, No 1; an unset field reads Yes.
    /// </summary>
    public enum ColorShiftClip {
        Yes,
        No,
    }

    /// <summary>
    /// Yes 0, No 1, written as those words.
    /// </summary>
    public enum ColorShiftNormalized {
        Yes,
        No,
    }

    /// <summary>
    /// Yes is the zero value of this switch.
    /// </summary>
    public enum ColorAdjustUseInputCPforNeutralPoint {
        Yes,
        No,
    }

    /// <summary>
    /// Same member list and values as CanvasColorSpace, 0 to 33 with Null last.
    /// </summary>
    public enum ColorAdjustColorSpace {
        ImaSRGBColorSpace,
        ImaROMMColorSpace,
        ImaRPDColorSpace,
        ImaRIMRGBColorSpace,
        ImaLumColorSpace,
        ImaNIF8BitColorSpace,
        ImaNIFPColorSpace,
        ImaNIFColorSpace,
        ImaCIEXYZColorSpace,
        ImaPCSXYZColorSpace,
        ImaTSpaceColorSpace,
        ImaUSpaceColorSpace,
        ImaCMYColorSpace,
        ImaCMYKColorSpace,
        ImaRIMMColorSpace,
        ImaERIMMColorSpace,
        ImaPCSCIELABColorSpace,
        ImaRGBColorSpace,
        ImaRGBAColorSpace,
        ImaGenericColorSpace,
        ImaNormalizedColorSpace,
        ImaFpxYCCColorSpace,
        ImaFpxYCCAColorSpace,
        ImaFpxLumColorSpace,
        ImaFpxLumAColorSpace,
        ImaFpxRGBColorSpace,
        ImaFpxRGBAColorSpace,
        ImaFpxYCbCrColorSpace,
        ImaFpxYCbCrAColorSpace,
        ImaPCDYCCColorSpace,
        ImaPCDLumColorSpace,
        ImaPCDRGBColorSpace,
        ImaYCbCrColorSpace,
        Null
    }

    /// <summary>
    /// Root element named Canvas, with no namespace; IsNullable false means no xsi:nil form is
    /// written. Only colorSpace, FillColorOpacityValue and PixelsPerUnit have initializers, so only
    /// those three start non-null or non-zero in a new Canvas.
    /// </summary>
    [System.Xml.Serialization.XmlRoot(Namespace = "", IsNullable = false)]
    public class Canvas {

        /// <summary>
        /// Each Layer is a direct Layer child of Canvas, with no wrapping element, kept in file
        /// order.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Layer")]
        public Layer[] Layer;
        
        /// <summary>
        /// On read, each MetaDatum or Xformlist child goes into this one array according to its
        /// element name, keeping their interleaved order. On write, the element name follows each
        /// entry's runtime type, and an entry of any other type makes serialization fail.
        /// </summary>
        [System.Xml.Serialization.XmlElement("MetaDatum", typeof(MetaDatum))]
        [System.Xml.Serialization.XmlElement("Xformlist", typeof(Xformlist))]
        public object[] Items;
        
        /// <summary>
        /// Typed as XML Schema ID, which that standard requires to be an NCName unique among ID
        /// values in one document. The Layer, MetaDatum and Text labels are typed the same way.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(DataType="ID")]
        public string Label;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string UNLOCK;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string Userdata;

        /// <summary>
        /// Width and Height are held as raw attribute text, with no numeric check in this class.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string Width;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string Height;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string FillColor;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string FillColorMaskPath;
        
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue(CanvasUnitOfMeasure.I)]
        public CanvasUnitOfMeasure UnitOfMeasure;
        
        /// <summary>
        /// Initializer and DefaultValue match, so "0" is omitted on write and restored on read. The
        /// match is by string equality, so "0.0" would still be written.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue("0")]
        public string FillColorOpacityValue = "0";
        
        [System.Xml.Serialization.XmlAttribute()]
        public string PixelValueUnit;
        
        /// <summary>
        /// Same pairing as FillColorOpacityValue: a value of "300" is not written, and a file with
        /// no PixelsPerUnit reads back as "300".
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("300")]
        [System.Xml.Serialization.XmlAttribute()]
        public string PixelsPerUnit = "300";
        
        [System.Xml.Serialization.XmlAttribute()]
        public string MaxAspectRatio;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string MinAspectRatio;
        
        /// <summary>
        /// The enum's zero value is ImaSRGBColorSpace. Without this initializer, a new Canvas would
        /// hold that value and would write colorSpace="ImaSRGBColorSpace", since it differs from
        /// the Null default.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue(CanvasColorSpace.Null)]
        public CanvasColorSpace colorSpace = CanvasColorSpace.Null;

        /// <summary>
        /// Has no DefaultValue and uses the XmlSerializer Specified pattern instead. The attribute
        /// is written only when OutputColorSpaceSpecified is true, and reading sets that flag when
        /// the attribute is present.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public CanvasOutputColorSpace OutputColorSpace;
        
        /// <summary>
        /// Setting OutputColorSpace alone writes nothing; this flag must also be true.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OutputColorSpaceSpecified;
        
        /// <summary>
        /// Follows the same Specified pattern through InputColorSpaceSpecified, so an absent
        /// attribute leaves ImaSRGBColorSpace (0) with the flag false.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public CanvasInputColorSpace InputColorSpace;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InputColorSpaceSpecified;
        
        /// <summary>
        /// Yes is the enum's zero value, so a new Canvas holds Yes and omits the attribute; only No
        /// or OperatorSet reach the XML.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue(CanvasRender.Yes)]
        public CanvasRender Render;

        /// <summary>
        /// Written as an attribute named dataType, lower-case first letter, exactly as the field is
        /// named.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string dataType;
    }

    /// <summary>
    /// A single layer element. Item and Mask are child elements, and the rest are attributes,
    /// mostly raw strings.
    /// </summary>
    [System.Xml.Serialization.XmlRoot(Namespace = "", IsNullable = false)]
    public class Layer {
        
        /// <summary>
        /// Holds one child chosen by element name: an Image element yields an Image, and a Text
        /// element yields a Text. On write, the runtime type picks the name, any other type makes
        /// serialization fail, and null writes neither.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Image", typeof(Image))]
        [System.Xml.Serialization.XmlElement("Text", typeof(Text))]
        public object Item;
        
        /// <summary>
        /// Serialized as an optional Mask child element. Null writes none, and an absent element
        /// leaves the field null.
        /// </summary>
        public Mask Mask;
        
        [System.Xml.Serialization.XmlAttribute(DataType="ID")]
        public string Label;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string UNLOCK;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string Userdata;
        
        /// <summary>
        /// XOffset, YOffset, Width and Height are raw text with no numeric check here.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string XOffset;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string YOffset;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string Width;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string Height;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string Group;
        
        /// <summary>
        /// Has no initializer. DefaultValue only affects writing, so an absent attribute leaves the
        /// field at the enum's zero value rather than at the named default.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue(LayerUnits.A)]
        public LayerUnits Units;
        
        /// <summary>
        /// Also has no initializer, so reading without this attribute leaves the zero value.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue(LayerAutoCropValue.C)]
        public LayerAutoCropValue AutoCropValue;
        
        /// <summary>
        /// As with Units, Center is only the write-side default; reading without the attribute
        /// leaves the zero value.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue(LayerAdjustOffsetForFit.Center)]
        public LayerAdjustOffsetForFit AdjustOffsetForFit;
        
        /// <summary>
        /// Initialized to Bicubic to match its DefaultValue, so a Bicubic layer omits the attribute
        /// and a file without it reads back as Bicubic.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue(LayerResizeAlgorithm.Bicubic)]
        public LayerResizeAlgorithm ResizeAlgorithm = LayerResizeAlgorithm.Bicubic;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string ResizeAntialias;
        
        /// <summary>
        /// This attribute and the other gain and kernel attributes are carried as raw strings. Null
        /// ones are not written, and absent ones stay null.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string gainExplicit;
        
        /// <summary>
        /// Has no initializer, as with Units, so an absent attribute yields the zero value of
        /// LayerGainAutoCalculate.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue(LayerGainAutoCalculate.Yes)]
        public LayerGainAutoCalculate gainAutoCalculate;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string gainSharpnessLevel;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string gainSharpeningScaleFactor;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string gainSourceA;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string gainSourceB;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string gainSourceC;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string gainSourceWNorm;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string gainSourceHNorm;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string gainSourcePixelX;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string gainSourcePixelY;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string gainOutputA;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string gainOutputB;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string gainOutputC;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string gainSourceAdjust;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string gainOutputAdjust;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string gainFilterFactorConst;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string kernelResampleOptions;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string gainUserAdjust;
        
        /// <summary>
        /// The layer's own FillColor and FillColorOpacityValue have no defaults, unlike
        /// Canvas.FillColorOpacityValue, so they stay null until set or read.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string FillColor;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string FillColorOpacityValue;
        
        /// <summary>
        /// Kept as text; a null value writes no attribute.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string Opacity;
    }

    /// <summary>
    /// Holds the mask's ImageSource child and its threshold and switches. The three enum switches
    /// are initialized to match their DefaultValue, so unchanged ones are omitted on write and
    /// absent ones read back as those values.
    /// </summary>
    [System.Xml.Serialization.XmlRoot(Namespace = "", IsNullable = false)]
    public class Mask {
        
        /// <summary>
        /// Serialized as an ImageSource child element; null writes none.
        /// </summary>
        public ImageSource ImageSource;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string Label;
        
        /// <summary>
        /// Starts at No, which is also what a file without MakeHardMask reads back as.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue(MaskMakeHardMask.No)]
        public MaskMakeHardMask MakeHardMask = MaskMakeHardMask.No;
        
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue(MaskInvertMask.No)]
        public MaskInvertMask InvertMask = MaskInvertMask.No;
        
        /// <summary>
        /// Starts at ImaLumColorSpace, so a mask read without InputColorSpace holds
        /// ImaLumColorSpace.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue(MaskInputColorSpace.ImaLumColorSpace)]
        public MaskInputColorSpace InputColorSpace = MaskInputColorSpace.ImaLumColorSpace;
        
        /// <summary>
        /// Kept as text with no default; null is not written.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string MaskThreshold;
    }
    
    /// <summary>
    /// A labelled Tag and Datum pair, all attributes with no children. It is used both in
    /// Canvas.Items and in Text.MetaDatum.
    /// </summary>
    [System.Xml.Serialization.XmlRoot(Namespace = "", IsNullable = false)]
    public class MetaDatum {
        
        [System.Xml.Serialization.XmlAttribute(DataType="ID")]
        public string Label;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string UNLOCK;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string Userdata;
        
        /// <summary>
        /// Tag and Datum are free text; nothing here ties a Tag to a format for its Datum.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string Tag;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string Datum;
    }

    /// <summary>
    /// Text content and styling. Bold, Italic, Underscore, StrikeThrough and WordWrap each sit over
    /// one backing field with two views: the serialized property turns Unspecified into No, and the
    /// ignored property ending in 2 exposes the raw field.
    /// </summary>
    [System.Xml.Serialization.XmlRoot(Namespace = "", IsNullable = false)]
    public class Text {

        /// <summary>
        /// Flattened like Canvas.Layer, so each MetaDatum is a direct child of Text.
        /// </summary>
        [System.Xml.Serialization.XmlElement("MetaDatum")]
        public MetaDatum[] MetaDatum;
        
        [System.Xml.Serialization.XmlAttribute(DataType="ID")]
        public string Label;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string UNLOCK;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string Userdata;
        
        /// <summary>
        /// Holds the text itself as the TheText attribute, not as element content.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string TheText;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string Rotation;
        
        /// <summary>
        /// Starts Unspecified, which the Bold getter reports as No. Only the Bold setter, Bold2 and
        /// the copy constructor change it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private TextBold mBold = TextBold.Unspecified;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private TextItalic mItalic = TextItalic.Unspecified;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private TextUnderscore mUnderscore = TextUnderscore.Unspecified;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private TextStrikeThrough mStrikeThrough = TextStrikeThrough.Unspecified;
        
        /// <summary>
        /// Unlike the other backing fields, this one is public, so callers can read or set it
        /// directly. XmlIgnore keeps it out of the XML, where WordWrap already carries it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public TextWordWrap mWordWrap = TextWordWrap.Unspecified;
        
        /// <summary>
        /// XmlSerializer needs this parameterless constructor once another constructor exists. It
        /// leaves every field at its initializer.
        /// </summary>
        public Text() {
        }
        
        /// <summary>
        /// Shallow copy that copies every field, including the raw backing fields, so Unspecified
        /// survives where going through Bold would have turned it into No. The MetaDatum array is
        /// shared, not cloned, so changing one of its elements changes both Text objects. A null
        /// orig throws NullReferenceException on the first line. Any field added to Text must be
        /// added here too.
        /// </summary>
        public Text(Text orig) {
            this.MetaDatum = orig.MetaDatum;
            this.Label = orig.Label;
            this.UNLOCK = orig.UNLOCK;
            this.Userdata = orig.Userdata;
            this.TheText = orig.TheText;
            this.Rotation = orig.Rotation;
            this.HorzAlignment = orig.HorzAlignment;
            this.VertAlignment = orig.VertAlignment;
            this.mBold = orig.mBold;
            this.mItalic = orig.mItalic;
            this.mUnderscore = orig.mUnderscore;
            this.UnderscoreDouble = orig.UnderscoreDouble;
            this.Overscore = orig.Overscore;
            this.mStrikeThrough = orig.mStrikeThrough;
            this.StrokeThickness = orig.StrokeThickness;
            this.FontSize = orig.FontSize;
            this.MaxFontSize = orig.MaxFontSize;
            this.MinFontSize = orig.MinFontSize;
            // Copies the public backing field rather than WordWrap, for the same reason as the
            // other flags.
            this.mWordWrap = orig.mWordWrap;
            this.Orientation = orig.Orientation;
            this.Shadows = orig.Shadows;
            this.ShadowXOffset = orig.ShadowXOffset;
            this.ShadowYOffset = orig.ShadowYOffset;
            this.ShadowBlur = orig.ShadowBlur;
            this.ShadowColor = orig.ShadowColor;
            this.ShadowStrength = orig.ShadowStrength;
            this.Normal = orig.Normal;
            this.Antialias = orig.Antialias;
            this.Font = orig.Font;
            this.Justification = orig.Justification;
            this.Language = orig.Language;
            this.Script = orig.Script;
            this.CharSet = orig.CharSet;
            this.LineSpacing = orig.LineSpacing;
            this.TextStrokeColor = orig.TextStrokeColor;
            this.TextFillColor = orig.TextFillColor;
            this.TextBGFillColor = orig.TextBGFillColor;
            this.TextFillColorOpacity = orig.TextFillColorOpacity;
            this.TextBGFillColorOpacity = orig.TextBGFillColorOpacity;
            this.TextureWidth = orig.TextureWidth;
            this.TextureHeight = orig.TextureHeight;
            this.TexturePath = orig.TexturePath;
            this.TextureMode = orig.TextureMode;
            this.TextBezierPath = orig.TextBezierPath;
            this.TextTransformId = orig.TextTransformId;
        }

        /// <summary>
        /// Initialized to NONE, matching DefaultValue, so an unset alignment is omitted and reads
        /// back as NONE.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue(TextHorzAlignment.NONE)]
        public TextHorzAlignment HorzAlignment = TextHorzAlignment.NONE;
        
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue(TextVertAlignment.NONE)]
        public TextVertAlignment VertAlignment = TextVertAlignment.NONE;
        
        /// <summary>
        /// The writer reads this property, so it sees No for an unset flag and compares that with
        /// the Unspecified DefaultValue. Reading calls the setter, so an absent attribute leaves
        /// mBold at Unspecified. Example: new Text() gives Bold No and Bold2 Unspecified; after
        /// Bold = Yes, both give Yes.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue(TextBold.Unspecified)]
        public TextBold Bold {
            get {
                if ((this.mBold == TextBold.Unspecified)) {
                    return TextBold.No;
                }
                else {
                    return this.mBold;
                }
            }
            set {
                this.mBold = value;
            }
        }
        
        /// <summary>
        /// Raw view of mBold, kept out of the XML. Use it to tell an explicit No from a never-set
        /// value, or to reset the flag to Unspecified.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public TextBold Bold2 {
            get {
                return this.mBold;
            }
            set {
                this.mBold = value;
            }
        }
        
        /// <summary>
        /// Same mapping as Bold, over mItalic.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue(TextItalic.Unspecified)]
        public TextItalic Italic {
            get {
                if ((this.mItalic == TextItalic.Unspecified)) {
                    return TextItalic.No;
                }
                else {
                    return this.mItalic;
                }
            }
            set {
                this.mItalic = value;
            }
        }
        
        /// <summary>
        /// Raw view of mItalic, including Unspecified.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public TextItalic Italic2 {
            get {
                return this.mItalic;
            }
            set {
                this.mItalic = value;
            }
        }
        
        /// <summary>
        /// Same mapping as Bold, over mUnderscore. UnderscoreDouble and Overscore below are plain
        /// fields without this three-state handling.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue(TextUnderscore.Unspecified)]
        public TextUnderscore Underscore {
            get {
                if ((this.mUnderscore == TextUnderscore.Unspecified)) {
                    return TextUnderscore.No;
                }
                else {
                    return this.mUnderscore;
                }
            }
            set {
                this.mUnderscore = value;
            }
        }
        
        /// <summary>
        /// Raw view of mUnderscore.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public TextUnderscore Underscore2 {
            get {
                return this.mUnderscore;
            }
            set {
                this.mUnderscore = value;
            }
        }
        
        /// <summary>
        /// Plain field: No is both its initializer and its DefaultValue, so it has no unset state.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue(TextUnderscoreDouble.No)]
        public TextUnderscoreDouble UnderscoreDouble = TextUnderscoreDouble.No;
        
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue(TextOverscore.No)]
        public TextOverscore Overscore = TextOverscore.No;
        
        /// <summary>
        /// Same mapping as Bold, over mStrikeThrough.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue(TextStrikeThrough.Unspecified)]
        public TextStrikeThrough StrikeThrough {
            get {
                if ((this.mStrikeThrough == TextStrikeThrough.Unspecified)) {
                    return TextStrikeThrough.No;
                }
                else {
                    return this.mStrikeThrough;
                }
            }
            set {
                this.mStrikeThrough = value;
            }
        }
        
        /// <summary>
        /// Raw view of mStrikeThrough.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public TextStrikeThrough StrikeThrough2 {
            get {
                return this.mStrikeThrough;
            }
            set {
                this.mStrikeThrough = value;
            }
        }
        
        /// <summary>
        /// Numeric styles are strings compared with their defaults by exact text. So
        /// StrokeThickness "0.0" is omitted, but "0" or "0.00" is written even though the number is
        /// the same.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue("0.0")]
        public string StrokeThickness = "0.0";
        
        /// <summary>
        /// FontSize, MaxFontSize and MinFontSize all start at "0.0" and follow the same text
        /// comparison.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue("0.0")]
        public string FontSize = "0.0";
        
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue("0.0")]
        public string MaxFontSize = "0.0";
        
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue("0.0")]
        public string MinFontSize = "0.0";
        
        /// <summary>
        /// Same mapping as Bold, over the public mWordWrap field.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue(TextWordWrap.Unspecified)]
        public TextWordWrap WordWrap {
            get {
                if ((this.mWordWrap == TextWordWrap.Unspecified)) {
                    return TextWordWrap.No;
                }
                else {
                    return this.mWordWrap;
                }
            }
            set {
                this.mWordWrap = value;
            }
        }
        
        /// <summary>
        /// Raw view of mWordWrap, the same as reading the field itself.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public TextWordWrap WordWrap2 {
            get {
                return this.mWordWrap;
            }
            set {
                this.mWordWrap = value;
            }
        }
        
        /// <summary>
        /// A string attribute of the text that defaults to "0.0". It is separate from Rotation
        /// above and from the Orientation enum of the common namespace.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue("0.0")]
        public string Orientation = "0.0";
        
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue(TextShadows.No)]
        public TextShadows Shadows = TextShadows.No;
        
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue("0.0")]
        public string ShadowXOffset = "0.0";
        
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue("0.0")]
        public string ShadowYOffset = "0.0";
        
        /// <summary>
        /// ShadowBlur and ShadowStrength default to "1.0", while the shadow offsets default to
        /// "0.0"; each is left out while it still equals that text.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue("1.0")]
        public string ShadowBlur = "1.0";
        
        /// <summary>
        /// Colour written as three comma-separated numbers. The default "0,0,0" has no decimals,
        /// unlike the "0.0,0.0,0.0" of TextStrokeColor, so copying a value from one to the other
        /// changes whether it is omitted.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue("0,0,0")]
        public string ShadowColor = "0,0,0";
        
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue("1.0")]
        public string ShadowStrength = "1.0";
        
        /// <summary>
        /// Has no initializer. Yes is only the write-side default, and reading a file without
        /// Normal leaves the zero value of TextNormal.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue(TextNormal.Yes)]
        public TextNormal Normal;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string Antialias;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string Font;
        
        /// <summary>
        /// As with Normal, LEFT is only the write-side default; an absent attribute leaves the zero
        /// value.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute(TextJustification.LEFT)]
        [System.Xml.Serialization.XmlAttribute()]
        public TextJustification Justification;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string Language;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string Script;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string CharSet;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string LineSpacing;
        
        /// <summary>
        /// Stroke and fill colours both start at "0.0,0.0,0.0" and are omitted while they keep that
        /// exact text.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue("0.0,0.0,0.0")]
        public string TextStrokeColor = "0.0,0.0,0.0";
        
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue("0.0,0.0,0.0")]
        public string TextFillColor = "0.0,0.0,0.0";
        
        /// <summary>
        /// Background fill starts at "1.0,1.0,1.0" with TextBGFillColorOpacity "0.0", while
        /// TextFillColorOpacity starts at "1.0".
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue("1.0,1.0,1.0")]
        public string TextBGFillColor = "1.0,1.0,1.0";
        
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue("1.0")]
        public string TextFillColorOpacity = "1.0";
        
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue("0.0")]
        public string TextBGFillColorOpacity = "0.0";
        
        /// <summary>
        /// TextureWidth and TextureHeight default to "0", not "0.0", so "0.0" here would be
        /// written.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue("0")]
        public string TextureWidth = "0";
        
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue("0")]
        public string TextureHeight = "0";
        
        /// <summary>
        /// No default; a null path writes no attribute.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string TexturePath;
        
        /// <summary>
        /// Has no initializer, as with Normal; CHARACTER is only the write-side default.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue(TextTextureMode.CHARACTER)]
        public TextTextureMode TextureMode;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string TextBezierPath;
        
        [System.Xml.Serialization.XmlAttribute()]
        public string TextTransformId;
    }
}
