/*
 * Supplies a session type, which SessionTask uses only when it is not empty.
 */
namespace Velneto.PM.Common.Session
{
    public interface ISessionSettings
    {
        string SessionType { get; }
    }
}
