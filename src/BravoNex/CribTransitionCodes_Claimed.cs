/*
 * Claimed transition results: zero is success, and each error has its own distinct negative value.
 */
namespace BravoNex;

public enum CribTransitionCodes_Claimed {
    CTCC_SUCCESS = 0,
    CTCC_ERROR_GARBAGE_COLLECTED = -2147478528,
    CTCC_ERROR_OPERATOR_PURGED = -2147478527
}
