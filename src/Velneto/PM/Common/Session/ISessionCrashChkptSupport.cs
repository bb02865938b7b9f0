/*
 * Writes crash checkpoint data under a folder, returning the written file's path, and restores
 * from a crash checkpoint into an ISession.
 */
namespace Velneto.PM.Common.Session
{
    public interface ISessionCrashChkptSupport
    {
        bool CreateCrashCheckPt(string crashCheckPtDataFolderPath, out string objCheckptDataFilePath);
        bool RestoreFromCrashCheckPt(ISession session);
    }
}
