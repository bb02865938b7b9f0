/*
 * Purged transition results: zero is success, and a single negative value marks a delete failure.
 */
namespace BravoNex;

public enum CribTransitionCodes_Purged {
    CTCP_SUCCESS = 0,
    CTCP_ERROR_DELETE = -2147409920
}
