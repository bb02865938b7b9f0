/*
 * Declares the enumerations shared by the content service contracts: asset kinds, the error codes
 * carried in a ContentServiceFault's ErrCode, design usage kinds and grouping kinds. Each member
 * is marked EnumMember, and DataContractSerializer writes enum members by name, so renaming a
 * member changes what clients receive. The explicit numbers fix the values used when members are
 * cast to or from integers.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.ContentService
{
  [DataContract]
  public enum AssetType
  {
    [EnumMember]
    IMAGE = 0,

    [EnumMember]
    LAYOUT = 1,

    [EnumMember]
    MASK = 2,

    [EnumMember]
    DTM = 3,

    [EnumMember]
    METADATA = 4,

    [EnumMember]
    MUSIC = 5
  }


  /// <summary>
  /// INTERNAL_ERROR is the code the package methods use for every failure they report.
  /// </summary>
  [DataContract]
  public enum ContentServiceError
  {
    [EnumMember]
    INTERNAL_ERROR = 0,

    [EnumMember]
    OFFLINE = 1,

    [EnumMember]
    INVALID_SUBMITTERID = 2,

    [EnumMember]
    INVALID_GROUP = 3,

    [EnumMember]
    INVALID_CONTENTID = 4,

    [EnumMember]
    INVALID_FILTER = 5,

    [EnumMember]
    INVALID_LANGUAGE = 6,

    [EnumMember]
    NO_LONGER_AVAILABLE = 7,

    [EnumMember]
    UNSUPPORTED_LANGUAGE = 8,

    [EnumMember]
    UNSUPPORTED_RESOLUTION = 9,

    [EnumMember]
    NULL_SUBMITTERID = 10,

    [EnumMember]
    NULL_CONTENTID = 11,

    [EnumMember]
    INVALID_DESIGN_TYPE = 12,

    [EnumMember]
    NO_UPDATE_REQUIRED = 13,

    [EnumMember]
    INVALID_CLASSIFICATION = 14,

    [EnumMember]
    INVALID_SUBGROUP = 15,

    [EnumMember]
    INVALID_TRANSLATION = 16
  }


  /// <summary>
  /// Values 17, 21 and 22 equal GroupingType's CONTENT_DESIGN, CREATIVE_DESIGN and LAYOUT_DESIGN,
  /// so those members map across by cast; Opaque at 23 matches REMOVED_AT instead.
  /// </summary>
  [DataContract]
  public enum DesignUsageType
  {
    [EnumMember]
    ContentDesign = 17,

    [EnumMember]
    CreativeDesign = 21,

    [EnumMember]
    LayoutDesign = 22,

    // an opaque design (covers the content it is used on; it has no products: 135 ContentToProductXRefHelper)
    [EnumMember]
    Opaque = 23
  }


  /// <summary>
  /// Values run from 0 to 26 with no gaps, so appending a member without an explicit number gives
  /// it the next value after UPDATEDAFTER.
  /// </summary>
  [DataContract]
  public enum GroupingType
  {
    [EnumMember]
    GROUP0 = 0,

    [EnumMember]
    GROUP1 = 1,

    [EnumMember]
    GROUP2 = 2,

    [EnumMember]
    GROUP3 = 3,

    [EnumMember]
    GROUP4 = 4,

    [EnumMember]
    GROUP5 = 5,

    [EnumMember]
    GROUP6 = 6,

    [EnumMember]
    GROUP7 = 7,

    [EnumMember]
    GROUP8 = 8,

    [EnumMember]
    GROUP9 = 9,

    [EnumMember]
    USAGE = 10,

    [EnumMember]
    CLASS = 11,

    [EnumMember]
    VENDOR = 12,

    [EnumMember]
    DESIGNER = 13,

    [EnumMember]
    IMAGE_HOLES = 14,

    [EnumMember]
    ASPECT_RATIO = 15,

    [EnumMember]
    LANGUAGE = 16,

    [EnumMember]
    CONTENT_DESIGN = 17,

    [EnumMember]
    PRODUCT = 18,

    [EnumMember]
    WIDTH = 19,

    [EnumMember]
    HEIGHT = 20,

    [EnumMember]
    CREATIVE_DESIGN = 21,

    [EnumMember]
    LAYOUT_DESIGN = 22,
    [EnumMember]
    REMOVED_AT = 23,
    [EnumMember]
    KEYWORD = 24,

    [EnumMember]
    UPDATEDBEFORE = 25,

    [EnumMember]
    UPDATEDAFTER = 26,
  }
}
