/*
 * Severity levels for logged events, from Debug (0) up to Error (3).
 */
namespace PKUpload
{
    public enum LogLevel : int
    {
        Debug = 0,
        Info = 1,
        Warning = 2,
        Error = 3,
    }
}
