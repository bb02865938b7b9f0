/*
 * Done transition results: zero is success, and each error has its own distinct negative value.
 */
namespace BravoNex;

public enum CribTransitionCodes_Done {
    CTCD_SUCCESS = 0,
    CTCD_ERROR_GARBAGE_COLLECTED = -2147477504,
    CTCD_ERROR_OPERATOR_PURGED = -2147477503
}
