using System;

namespace Velneto.RetailPlatform.ContentAccessor
{
    /// <summary>
    /// The result a content accessor call hands its callback.
    /// </summary>
    public enum ContentAccessorError
    {
        SUCCESS = 0,
        INTERNAL_ERROR,
        COMMUNICATION_FAILURE,
        SECURITY_FAILURE,
        SERVICE_ERROR,
        OFFLINE,
        INVALID_SUBMITTERID,
        INVALID_GROUP,
        INVALID_CONTENTID,
        INVALID_FILTER,
        INVALID_LANGUAGE,
        NO_LONGER_AVAILABLE,
        UNSUPPORTED_LANGUAGE,
        UNSUPPORTED_RESOLUTION,
        NULL_SUBMITTERID,
        NULL_CONTENTID,
        NULL_CAPTIONS,
        EMPTY_CAPTIONS_ARRAY,
        LANGUAGE_PARSE_ERROR,
        MALFORMED_CTS_FILE,
        MISSING_ASSET,
        UNRECOGNIZED_FAULT,
        UNRECOGNIZED_GROUPING_TYPE,
        UNRECOGNIZED_LANGUAGE,
        UNRECOGNIZED_RESOLUTION,
        UNRECOGNIZED_SERVICE_ERROR,
        // Content's spellings (the glyph callback)
        None = SUCCESS,
        UnknownError = INTERNAL_ERROR
    }

    /// <summary>
    /// The kinds of groups content is classified by (the content service's grouping types).
    /// </summary>
    public enum ContentGroupingType
    {
        GROUP0,
        GROUP1,
        GROUP2,
        GROUP3,
        GROUP4,
        GROUP5,
        GROUP6,
        GROUP7,
        GROUP8,
        GROUP9,
        USAGE,
        CLASS,
        VENDOR,
        DESIGNER,
        IMAGE_HOLES,
        ASPECT_RATIO,
        LANGUAGE,
        CONTENT_DESIGN,
        PRODUCT,
        CREATIVE_DESIGN,
        LAYOUT_DESIGN,
        THEME,
        // 044 SocialPrintsHelper's spellings (its layout and theme filters)
        Design = CONTENT_DESIGN,
        Product = PRODUCT,
        Theme = THEME,
        Project = LAYOUT_DESIGN,
        // 051 FormCreativesGreetingsController's spellings (its language filters and the card's aspect ratio)
        Orientation = LANGUAGE,
        Aspect = ASPECT_RATIO,
        // 078 FormManageMyGreetingsController's spellings (its language, class, category and card format lists)
        Language = LANGUAGE,
        Class = CLASS,
        Category = GROUP1,
        Sorting = GROUP4
    }

    /// <summary>
    /// The resolution of the creatives (the CTS files and their images) fetched for a content item.
    /// </summary>
    public enum CreativeResolution
    {
        PRINT,
        SCREEN,
        THUMBNAIL,
        Screen = SCREEN,        // 068 FormSocialPrintCompositionController
        GC_Highq128 = SCREEN    // 068 FormMyGreetingsCompositionController_Base: the greeting card screen's creatives
    }

    /// <summary>
    /// The page or face a creative is for, as its CTS asset's description names it.
    /// </summary>
    public enum CreativeType
    {
        FullPage,
        FrontFullPage,
        BackFullPage,
        FrontFlatCard,
        BackFlatCard,
        DUPLEX_CARD__FRONT_FACE
    }

    /// <summary>
    /// A content accessor failure with its error code.
    /// </summary>
    public class ContentAccessorException : Exception
    {
        public ContentAccessorException(ContentAccessorError errorCode, string message)
            : base(message)
        {
            ErrorCode = errorCode;
        }

        public ContentAccessorException(ContentAccessorError errorCode, string message, Exception innerException)
            : base(message, innerException)
        {
            ErrorCode = errorCode;
        }

        public ContentAccessorError ErrorCode { get; private set; }
    }
}
