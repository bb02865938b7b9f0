/*
 * Reasons passed to DeleteRequest2, numbered 0, 1 and 2 in declaration order.
 */
namespace BravoNex;

public enum DeleteReasonCodes {
    CDRC_OPERATOR_DELETED,
    CDRC_GARBAGE_COLLECTED,
    CDRC_TRYAGAIN
}
