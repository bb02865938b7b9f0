using Velneto.PM.Common.Session;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// methods to support crash recovery functionality - all supported by CrashRecoveryManager (AppObjects), currently only called by UIProcess (Controller)
    /// </summary>
    public interface ICrashCheckpoint
    {
        /// <summary>
        /// callback is called when user session begins
        /// </summary>
        /// <param name="userSession">expected to be instance of ISession</param>
        void UserSessionStarted(ISession userSession);
        /// <summary>
        /// callback is called when user session ends
        /// </summary>
        /// <param name="sessionCancelled">defines whether the session ended due to cancel</param>
        void UserSessionEnded(bool sessionCancelled);
        /// <summary>
        /// defines if any crash recovery data exists.  but currently never called from outside of AppObjects
        /// </summary>
        bool CrashRecoveryDataExists { get; }
        /// <summary>
        /// returns Crash Recovery data when previously a crash happened.  but currently never called from outside of AppObjects
        /// </summary>
        CrashRecoveryData GetCrashRecoveryData();
        /// <summary>
        /// creates a crash checkpoint for non timed type checkpoints
        /// </summary>
        bool CreateCrashCheckpoint();
        /// <summary>
        /// deletes any existing checkpoint data
        /// </summary>
        void DeleteCrashCheckpointData();
        /// <summary>
        /// attempt to restore from crash checkpoint.  but currently never called from outside of AppObjects
        /// </summary>
        bool RestoreFromCrashCheckpoint();
        /// <summary>
        /// defines if crash checkpoints can be created
        /// </summary>
        bool CreateCrashCheckpointsEnabled { get; }
        /// <summary>
        /// defines if timed checkpoints can be created
        /// </summary>
        bool CreateTimedBasedCrashCheckpointsEnabled { get; }
        /// <summary>
        /// used to store timed based crash checkpoint data is active or not
        /// </summary>
        bool TimedBasedCrashCheckpointsActive { get; set; }
        /// <summary>
        /// used to cache checkpoint data
        /// </summary>
        UIPChkPtData CachedUIPChkPtData { get; }
        /// <summary>
        /// used to get the backnav string during restore
        /// </summary>
        /// <returns></returns>
        string ComputeNavigationCommand();
    }
}
