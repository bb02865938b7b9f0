/*
 * Gives each kind of ISI order error its own bit of a 64-bit long, bits 0 to 41. A set of kinds is
 * the bitwise OR of members, and a test is an AND with a mask. No member is zero.
 */
using System;

namespace ISIValidationErrors
{
    /// <summary>
    /// What is wrong with an ISI order (one bit each, so that callers can ask for several kinds at once).
    /// </summary>
    [Flags]
    public enum ErrorType : long
    {
        UNKNOWN = 1L << 0,
        Fail = 1L << 1,
        Exception = 1L << 2,
        CONFIGURATION_ERROR = 1L << 3,
        ProductConfigurationError = 1L << 4,
        ASSET_FILE_FILE_MISSING = 1L << 5,
        ASSET_ID_NOT_IN_MAP = 1L << 6,
        ASSET_ID_NULL_OR_EMPTY = 1L << 7,
        AssetIdIsNull = 1L << 8,
        ERR_CANNOT_READ_DIRECTORY = 1L << 9,
        ERR_COULD_NOT_CREATE_PRODUCT = 1L << 10,
        ERR_DISABLED_PRODUCT_CODE = 1L << 11,
        ERR_MISSING_ASSET_ID = 1L << 12,
        ERR_MISSING_ORDERLINE_ID = 1L << 13,
        ERR_MISSING_PRODUCT_CODE = 1L << 14,
        ERR_MISSING_PROMOTION_REFID = 1L << 15,
        ERR_MULTIPLE_ASSETS_WITH_SAME_ID = 1L << 16,
        ERR_MULTIPLE_PROMOTIONS_WITH_SAME_REFID = 1L << 17,
        ERR_NETIDS_DIFFER = 1L << 18,
        ERR_NETORDERIDS_DIFFER = 1L << 19,
        ERR_NO_ORDERLINES = 1L << 20,
        ERR_NULL_ORDERLINE_ELEMENT = 1L << 21,
        ERR_PROMOTIONLINE_WITHOUT_DEF = 1L << 22,
        ERR_REQUIRED_INFO_MISSING = 1L << 23,
        ERR_UNRECOGNIZED_PRODUCT_CODE = 1L << 24,
        INDEX_PRINT_BUT_NO_IMAGE_ASSETS = 1L << 25,
        InvalidQuantity = 1L << 26,
        NO_ASSETS = 1L << 27,
        NO_DESTINATIONS_AFTER_FILTERING = 1L << 28,
        NoAssetsSpecifiedForProduct = 1L << 29,
        NoDestinationForProductAndServiceLevel = 1L << 30,
        NonImageAsset = 1L << 31,
        /// <summary>
        /// The L suffix keeps the shift in long. Written as an int, 1 &lt;&lt; 32 would wrap to 1
        /// and collide with UNKNOWN.
        /// </summary>
        ProductDoesNotSupportMultipleInputs = 1L << 32,
        ProductNameNotRecognized = 1L << 33,
        ProductNameNull = 1L << 34,
        ProductRequiresExactNumberOfInputs = 1L << 35,
        ProductWithTooManyAssets = 1L << 36,
        REQ_CUSTOMER_INFO_MISSING = 1L << 37,
        REQ_CUSTOMER_PHONE_MISSING = 1L << 38,
        RefOrderLinePointingToInvalidOrderLine = 1L << 39,
        order_line_count_limit_exceeded = 1L << 40,
        order_line_has_zero_assets = 1L << 41,
        /// <summary>
        /// ~0L sets all 64 bits, including bits 42 to 63 that name no member, so it matches any
        /// combination.
        /// </summary>
        everything = ~0L
    }
}
