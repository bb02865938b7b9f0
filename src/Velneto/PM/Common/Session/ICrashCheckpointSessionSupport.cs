/*
 * Creates a session's crash checkpoint in a given data folder, or restores the session from one,
 * reporting success.
 */
namespace Velneto.PM.Common.Session
{
    public interface ICrashCheckpointSessionSupport
    {
        bool CreateCrashCheckpointForSession(string crashCheckpointDataFolder);
        bool RestoreSessionFromCrashCheckpoint(string crashCheckpointDataFolder);
    }
}
