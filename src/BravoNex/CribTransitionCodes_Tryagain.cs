/*
 * Tryagain transition results: zero is success, and the two errors have distinct negative values.
 */
namespace BravoNex;

public enum CribTransitionCodes_Tryagain {
    CTCT_SUCCESS = 0,
    CTCT_ERROR_GARBAGE_COLLECTED = -2147475456,
    CTCT_ERROR_OPERATOR_PURGED = -2147475455
}
