/*
 * Held transition results: zero is success; unlike the other sets, the purge error has the lower
 * value.
 */
namespace BravoNex;

public enum CribTransitionCodes_Held {
    CTCH_SUCCESS = 0,
    CTCH_ERROR_OPERATOR_PURGED = -2147483392,
    CTCH_ERROR_GARBAGE_COLLECTED = -2147483391
}
