/*
 * Plain data classes that XmlSerializer maps to and from XML: one element per class, with settings
 * carried as attributes and, for a few classes, as element text. Each class holds only public
 * fields, and the attributes on those fields decide the XML names and whether a value gets
 * written. Most settings are strings, so nothing is parsed or range-checked during
 * deserialization, and the code that consumes these objects must convert them. Image holds an
 * ImageSource whose Item can itself be an Image, so a document can nest image sources to any
 * depth.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velneto.RetailPlatform.Imaging.Common.CTS
{
    /// <summary>
    /// Namespace "" and IsNullable=false matter only when a LUT is the document root: it is then
    /// written with no namespace and never as an xsi:nil element.
    /// </summary>
    [XmlRoot(Namespace="", IsNullable=false)]
    public class LUT {
        /// <summary>
        /// DataType "ID" maps Label to the xs:ID schema type; like every string attribute here, a
        /// null Label is simply left out of the output.
        /// </summary>
        [XmlAttribute(DataType="ID")]
        public string Label;
        
        [XmlAttribute()]
        public string UNLOCK;
        
        [XmlAttribute()]
        public string Userdata;
        
        /// <summary>
        /// The DefaultValue and the initializer are both "short", so a LUT that keeps "short"
        /// writes no lut attribute, and a document without one reads back as "short". Change the
        /// two together, or a round trip will alter the value.
        /// </summary>
        [DefaultValue("short")]
        [XmlAttribute()]
        public string lut = "short";
        
        [XmlAttribute()]
        public LUTColorSpace colorSpace;

        /// <summary>
        /// XmlSerializer pairs this flag with colorSpace by name. colorSpace is written only while
        /// the flag is true, and reading sets it true when the attribute is present, so assigning
        /// colorSpace without setting the flag silently drops it.
        /// </summary>
        [XmlIgnore()]
        public bool colorSpaceSpecified;

        /// <summary>
        /// Receives the element's text content as a raw string; its format is not checked here.
        /// </summary>
        [XmlText()]
        public string Value;
    }
    

    [XmlRoot(Namespace="", IsNullable=false)]
    public class LUTUShortUChar {
        [XmlAttribute(DataType="ID")]
        public string Label;
        
        [XmlAttribute()]
        public string UNLOCK;
        
        [XmlAttribute()]
        public string Userdata;
        
        [DefaultValue("short")]
        [XmlAttribute()]
        public string lut = "short";
        
        [XmlAttribute()]
        public LUTUShortUCharColorSpace colorSpace;

        [XmlIgnore()]
        public bool colorSpaceSpecified;

        [XmlText()]
        public string Value;
    }
    

    [XmlRoot(Namespace="", IsNullable=false)]
    public class GreyScale {
        [XmlAttribute(DataType="ID")]
        public string Label;

        [XmlAttribute()]
        public string UNLOCK;

        [XmlAttribute()]
        public string Userdata;

        /// <summary>
        /// This DefaultValue has no matching initializer, so a new instance holds the enum's zero
        /// value. If Yes is not that value, an absent attribute reads back as the zero member while
        /// Yes itself is never written. The same applies to clipping and use121Optimization below.
        /// </summary>
        [DefaultValue(GreyScaleSameAsInput.Yes)]
        [XmlAttribute()]
        public GreyScaleSameAsInput sameAsInput;

        [DefaultValue(GreyScaleClipping.Yes)]
        [XmlAttribute()]
        public GreyScaleClipping clipping;

        [DefaultValue(GreyScaleUse121Optimization.Yes)]
        [XmlAttribute()]
        public GreyScaleUse121Optimization use121Optimization;

        /// <summary>
        /// Unlike the three fields above, the initializer matches the DefaultValue, so No is both
        /// omitted on write and restored when the attribute is absent.
        /// </summary>
        [DefaultValue(GreyScaleUseIntegerArith.No)]
        [XmlAttribute()]
        public GreyScaleUseIntegerArith useIntegerArith = GreyScaleUseIntegerArith.No;

        [XmlAttribute()]
        [DefaultValue("128")]
        public string intDenominator = "128";

        /// <summary>
        /// Three comma-separated numbers, where 0.30 + 0.59 + 0.11 = 1.00. DefaultValue compares
        /// the exact string, so "0.3,0.59,0.11" is still written out even though it is numerically
        /// equal.
        /// </summary>
        [DefaultValue("0.30,0.59,0.11")]
        [XmlAttribute()]
        public string dblFactors = "0.30,0.59,0.11";
    }

    
    [XmlRoot(Namespace="", IsNullable=false)]
    public class Invert {
        [XmlAttribute(DataType="ID")]
        public string Label;

        [XmlAttribute()]
        public string UNLOCK;

        [XmlAttribute()]
        public string Userdata;

        [DefaultValue(InvertMode.No)]
        [XmlAttribute()]
        public InvertMode mode = InvertMode.No;

        [XmlAttribute()]
        [DefaultValue("255")]
        public string max = "255";
    }

    [XmlRoot(Namespace="", IsNullable=false)]
    public class DrawRect {
        [XmlAttribute(DataType="ID")]
        public string Label;

        [XmlAttribute()]
        public string UNLOCK;

        [XmlAttribute()]
        public string Userdata;

        /// <summary>
        /// box, width and height have no default, so each one is written only when non-null, and
        /// they are kept as unparsed text.
        /// </summary>
        [XmlAttribute()]
        public string box;

        [XmlAttribute()]
        public string width;

        [XmlAttribute()]
        public string height;

        [DefaultValue(DrawRectBevel.No)]
        [XmlAttribute()]
        public DrawRectBevel bevel = DrawRectBevel.No;

        [DefaultValue(DrawRectOffset.No)]
        [XmlAttribute()]
        public DrawRectOffset offset = DrawRectOffset.No;

        [DefaultValue(DrawRectOutside.No)]
        [XmlAttribute()]
        public DrawRectOutside outside = DrawRectOutside.No;

        /// <summary>
        /// The default test is string equality, so an opacity of "1" is written while "1.0" is
        /// omitted.
        /// </summary>
        [DefaultValue("1.0")]
        [XmlAttribute()]
        public string opacity = "1.0";

        /// <summary>
        /// Each edge value defaults to three comma-separated parts; the four edges are independent
        /// strings, and nothing checks that they share a format.
        /// </summary>
        [DefaultValue("0,0,0")]
        [XmlAttribute()]
        public string top = "0,0,0";

        [DefaultValue("0,0,0")]
        [XmlAttribute()]
        public string bottom = "0,0,0";

        [DefaultValue("0,0,0")]
        [XmlAttribute()]
        public string left = "0,0,0";

        [DefaultValue("0,0,0")]
        [XmlAttribute()]
        public string right = "0,0,0";
    }

    
    [XmlRoot(Namespace="", IsNullable=false)]
    public class DateRemoval {
        [XmlAttribute(DataType="ID")]
        public string Label;
        
        [XmlAttribute()]
        public string UNLOCK;
        
        [XmlAttribute()]
        public string Userdata;

        /// <summary>
        /// rects is carried as one opaque string. DustRemoval, Redeye and ScratchRemoval declare
        /// the same field and a restrictedColor in the same way.
        /// </summary>
        [XmlAttribute()]
        public string rects;
        
        [DefaultValue(DateRemovalRestrictedColor.No)]
        [XmlAttribute()]
        public DateRemovalRestrictedColor restrictedColor = DateRemovalRestrictedColor.No;

        [XmlAttribute()]
        [DefaultValue("1")]
        public string DATE_DETECT_MODE = "1";

        [XmlAttribute()]
        [DefaultValue("1")]
        public string DATE_COLOR = "1";

        /// <summary>
        /// The "-1" defaults are stored as text like the rest; a value that does not match the
        /// default string exactly, such as "-1.0", is written out.
        /// </summary>
        [DefaultValue("-1")]
        [XmlAttribute()]
        public string DATE_ORIENTATION = "-1";

        [XmlAttribute()]
        [DefaultValue("-1")]
        public string DATE_CHAR_HEIGHT = "-1";

        [DefaultValue("-1")]
        [XmlAttribute()]
        public string DATE_STRING_WIDTH = "-1";
        
        [DefaultValue("50")]
        [XmlAttribute()]
        public string DATE_AGGRESSION = "50";
        
        [DefaultValue("5")]
        [XmlAttribute()]
        public string DATE_DILATION_FACTOR = "5";

        [XmlAttribute()]
        [DefaultValue("1")]
        public string DATE_FIX_MODE = "1";

        [DefaultValue("5")]
        [XmlAttribute()]
        public string EROSION_WINDOW_WIDTH = "5";

        [XmlAttribute()]
        [DefaultValue("5")]
        public string EROSION_WINDOW_HEIGHT = "5";
    }   
    

    [XmlRoot(Namespace="", IsNullable=false)]
    public class DustRemoval {
        [XmlAttribute(DataType="ID")]
        public string Label;
        
        [XmlAttribute()]
        public string UNLOCK;
        
        [XmlAttribute()]
        public string Userdata;

        [XmlAttribute()]
        public string rects;
        
        [DefaultValue(DustRemovalRestrictedColor.No)]
        [XmlAttribute()]
        public DustRemovalRestrictedColor restrictedColor = DustRemovalRestrictedColor.No;

        [XmlAttribute()]
        [DefaultValue("1")]
        public string DUST_TYPE = "1";

        [XmlAttribute()]
        [DefaultValue("200")]
        public string DUST_DARK_THRESHOLD = "200";

        [XmlAttribute()]
        [DefaultValue("100")]
        public string DUST_LIGHT_THRESHOLD = "100";

        [XmlAttribute()]
        [DefaultValue("-1")]
        public string DUST_DARK_ADAPTATION = "-1";

        [DefaultValue("-1")]
        [XmlAttribute()]
        public string DUST_LIGHT_ADAPTATION = "-1";

        [DefaultValue("11")]
        [XmlAttribute()]
        public string DUST_FILTER_SIZE = "11";

        [XmlAttribute()]
        [DefaultValue("0.4")]
        public string DUST_AVG_RATIO = "0.4";

        [XmlAttribute()]
        [DefaultValue("4.0")]
        public string DUST_DARK_STDDEV = "4.0";

        [XmlAttribute()]
        [DefaultValue("4.0")]
        public string DUST_LIGHT_STDDEV = "4.0";

        [XmlAttribute()]
        [DefaultValue("3")]
        public string DUST_DILATION_FACTOR = "3";

        [DefaultValue("5")]
        [XmlAttribute()]
        public string EROSION_WINDOW_WIDTH = "5";

        [DefaultValue("5")]
        [XmlAttribute()]
        public string EROSION_WINDOW_HEIGHT = "5";

        [XmlAttribute()]
        [DefaultValue("6")]
        public string DUST_EROSION_NUMBER = "6";
    }  

    
    [XmlRoot(Namespace="", IsNullable=false)]
    public class Redeye {
        [XmlAttribute(DataType="ID")]
        public string Label;
        
        [XmlAttribute()]
        public string UNLOCK;
        
        [XmlAttribute()]
        public string Userdata;

        [XmlAttribute()]
        public string rects;

        [DefaultValue(RedeyeRestrictedColor.No)]
        [XmlAttribute()]
        public RedeyeRestrictedColor restrictedColor = RedeyeRestrictedColor.No;

        [XmlAttribute()]
        [DefaultValue("1")]
        public string REDEYE_TYPE = "1";

        [DefaultValue("1.6")]
        [XmlAttribute()]
        public string REDEYE_RED_RATIO = "1.6";

        [XmlAttribute()]
        [DefaultValue("2")]
        public string REDEYE_NUM_EYES = "2";

        [XmlAttribute()]
        [DefaultValue("0")]
        public string REDEYE_IGNORE_SHAPE = "0";

        [XmlAttribute()]
        [DefaultValue("0")]
        public string REDEYE_MODIFY_AREA_PERCENT = "0";

        [XmlAttribute()]
        [DefaultValue("1")]
        public string REDEYE_CENTER_WT = "1";

        [XmlAttribute()]
        [DefaultValue("-1")]
        public string REDEYE_CALC_RATIO = "-1";

        [XmlAttribute()]
        [DefaultValue("30")]
        public string REDEYE_SEARCH_SIZE = "30";

        [XmlAttribute()]
        [DefaultValue("0.5")]
        public string REDEYE_BODY_LIGHTNESS_FACTOR = "0.5";

        [XmlAttribute()]
        [DefaultValue("0.7")]
        public string REDEYE_BORDER_LIGHTNESS_FACTOR = "0.7";
    }

    [XmlRoot(Namespace="", IsNullable=false)]
    public class ScratchRemoval {
        [XmlAttribute(DataType="ID")]
        public string Label;
        
        [XmlAttribute()]
        public string UNLOCK;
        
        [XmlAttribute()]
        public string Userdata;

        [XmlAttribute()]
        public string rects;

        [DefaultValue(ScratchRemovalRestrictedColor.No)]
        [XmlAttribute()]
        public ScratchRemovalRestrictedColor restrictedColor = ScratchRemovalRestrictedColor.No;

        [XmlAttribute()]
        [DefaultValue("3")]
        public string SCRATCH_TYPE = "3";

        [XmlAttribute()]
        [DefaultValue("0.0")]
        public string SCRATCH_ANGLE = "0.0";

        [XmlAttribute()]
        [DefaultValue("4")]
        public string SCRATCH_THICKNESS = "4";

        [XmlAttribute()]
        [DefaultValue("10")]
        public string SCRATCH_LENGTH = "10";

        [DefaultValue("3.0")]
        [XmlAttribute()]
        public string SCRATCH_STDDEV = "3.0";

        [XmlAttribute()]
        [DefaultValue("3.0")]
        public string SCRATCH_STDDEV_LO = "3.0";

        [DefaultValue("5.0")]
        [XmlAttribute()]
        public string SCRATCH_STDDEV_HI = "5.0";

        [XmlAttribute()]
        [DefaultValue("3")]
        public string SCRATCH_DILATION_FACTOR = "3";

        [XmlAttribute()]
        [DefaultValue("5")]
        public string EROSION_WINDOW_WIDTH = "5";

        [XmlAttribute()]
        [DefaultValue("5")]
        public string EROSION_WINDOW_HEIGHT = "5";
    }
    
    [XmlRoot(Namespace="", IsNullable=false)]
    public class ICCProfile {
        [XmlAttribute(DataType="ID")]
        public string Label;

        [XmlAttribute()]
        public string UNLOCK;

        [XmlAttribute()]
        public string Userdata;

        [XmlAttribute()]
        public string Pathname;

        /// <summary>
        /// Written only while colorSpaceSpecified is true; reading sets that flag when the
        /// attribute is present.
        /// </summary>
        [XmlAttribute()]
        public ICCProfileColorSpace colorSpace;

        [XmlIgnore()]
        public bool colorSpaceSpecified;

        [XmlAttribute()]
        public string outPrecision;

        [XmlAttribute()]
        public string transType;

        [XmlAttribute()]
        public string transRender;
    }
  
    [XmlRoot(Namespace="", IsNullable=false)]
    public class ICCCombineAgg {
        [XmlAttribute(DataType="ID")]
        public string Label;

        [XmlAttribute()]
        public string UNLOCK;

        [XmlAttribute()]
        public string Userdata;

        [XmlAttribute()]
        public ICCCombineAggColorSpace colorSpace;

        [XmlIgnore()]
        public bool colorSpaceSpecified;

        [XmlAttribute()]
        public string outputPrecision;

        [XmlAttribute()]
        public string profileName0;

        [XmlAttribute()]
        public string transType0;

        [XmlAttribute()]
        public string transRender0;

        [XmlAttribute()]
        public string profileName1;

        [XmlAttribute()]
        public string transType1;

        [XmlAttribute()]
        public string transRender1;

        [XmlAttribute()]
        public string profileName2;

        [XmlAttribute()]
        public string transType2;

        [XmlAttribute()]
        public string transRender2;

        [XmlAttribute()]
        public string profileName3;

        [XmlAttribute()]
        public string transType3;

        [XmlAttribute()]
        public string transRender3;
    }

    [XmlRoot(Namespace="", IsNullable=false)]
    public class Vibrancy {
        [XmlAttribute(DataType="ID")]
        public string Label;

        [XmlAttribute()]
        public string UNLOCK;

        [XmlAttribute()]
        public string Userdata;

        [DefaultValue("short")]
        [XmlAttribute()]
        public string logElut = "short";

        [XmlAttribute()]
        [DefaultValue("4")]
        public string button = "4";

        /// <summary>
        /// No default and no initializer, so minMax stays null unless the document supplies it.
        /// </summary>
        [XmlAttribute()]
        public string minMax;

        [XmlText()]
        public string Value;
    }
    
    [XmlRoot(Namespace="", IsNullable=false)]
    public class Image {
        [XmlAttribute(DataType="ID")]
        public string Label;

        [XmlAttribute()]
        public string UNLOCK;

        [XmlAttribute()]
        public string Userdata;

        /// <summary>
        /// Like the GreyScale enums, this DefaultValue has no initializer and no Specified flag. A
        /// new Image holds the enum's zero value, and ImaSRGBColorSpace is never written.
        /// </summary>
        [DefaultValue(ImageInputColorSpace.ImaSRGBColorSpace)]
        [XmlAttribute()]
        public ImageInputColorSpace InputColorSpace;

        /// <summary>
        /// With no XML attribute on it, this field is serialized as a child element named
        /// ImageSource; a null reference writes no element.
        /// </summary>
        public ImageSource ImageSource;

        /// <summary>
        /// Each array entry becomes its own Xformlist element directly under Image, with no
        /// wrapping element.
        /// </summary>
        [XmlElement("Xformlist")]
        public Xformlist[] Xformlist;
    }

    [XmlRoot(Namespace="", IsNullable=false)]
    public class ImageSource {
        /// <summary>
        /// The element name decides which of the five types is created on read. Assigning an object
        /// of any other type makes XmlSerializer throw InvalidOperationException when writing.
        /// </summary>
        [XmlElement("ReferenceTag", typeof(ReferenceTag))]
        [XmlElement("Text", typeof(Text))]
        [XmlElement("ImageFile", typeof(ImageFile))]
        [XmlElement("Image", typeof(Image))]
        [XmlElement("Canvas", typeof(Canvas))]
        public object Item;

        /// <summary>
        /// Repeated MetaDatum elements sit beside the Item element, with no wrapper.
        /// </summary>
        [XmlElement("MetaDatum")]
        public MetaDatum[] MetaDatum;

        [XmlAttribute(DataType="ID")]
        public string Label;

        [XmlAttribute()]
        public string UNLOCK;
        
        [XmlAttribute()]
        public string Userdata;

        /// <summary>
        /// The geometry values are unparsed strings; no relation between UpperLeft, UpperRight and
        /// SideLength is enforced here.
        /// </summary>
        [XmlAttribute()]
        public string UpperLeft;

        [XmlAttribute()]
        public string UpperRight;

        [XmlAttribute()]
        public string SideLength;

        [XmlAttribute()]
        public ImageSourceInputColorSpace InputColorSpace;

        /// <summary>
        /// Controls whether InputColorSpace is written; reading sets it true only when the
        /// attribute is present.
        /// </summary>
        [XmlIgnore()]
        public bool InputColorSpaceSpecified;

        /// <summary>
        /// The initializer matches the DefaultValue for both AutoConvert flags, so No is omitted on
        /// write and restored on read.
        /// </summary>
        [DefaultValue(ImageSourceAutoConvertColor.No)]
        [XmlAttribute()]
        public ImageSourceAutoConvertColor AutoConvertColor = ImageSourceAutoConvertColor.No;

        [DefaultValue(ImageSourceAutoConvertSharpen.No)]
        [XmlAttribute()]
        public ImageSourceAutoConvertSharpen AutoConvertSharpen = ImageSourceAutoConvertSharpen.No;
    }
    
    [XmlRoot(Namespace="", IsNullable=false)]
    public class ImageFile {
        [XmlAttribute(DataType="ID")]
        public string Label;

        [XmlAttribute()]
        public string UNLOCK;

        [XmlAttribute()]
        public string Userdata;

        [XmlAttribute()]
        public string Pathname;

        [XmlAttribute()]
        public string Width;

        [XmlAttribute()]
        public string Height;

        [XmlAttribute()]
        public string UseRes;

        [XmlAttribute()]
        public string RefId1;

        [XmlAttribute()]
        public string RefId2;
    
    }
    

    [XmlRoot(Namespace="", IsNullable=false)]
    public class ReferenceTag {
        [XmlAttribute(DataType="ID")]
        public string Label;

        [XmlAttribute()]
        public string UNLOCK;

        [XmlAttribute()]
        public string Userdata;

        [XmlAttribute()]
        public string ReferenceImage;
    }
}
