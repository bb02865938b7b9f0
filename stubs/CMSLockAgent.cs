// Stand-in for the CMS lock agent (the content-management licence lock, an outside service): no agent here, so the CMS stays locked and never unlocks.
namespace Velneto.PM.CMSSupport
{
    public class CMSLockAgentHelper
    {
        public const string CMSCOMPONENTNAME = "CMS";

        public static bool IsLocked
        {
            get { return true; }
        }

        public static bool ShowGUI
        {
            get { return false; }
        }

        public static int GetDaysUntilRelock()
        {
            return 0;
        }

        /// <summary>No lock is waiting to be applied: the CMS is locked already.</summary>
        public static bool LockPending()
        {
            return false;
        }

        /// <summary>No agent keeps the CMS component's state here: nothing to clear.</summary>
        public static void ClearCMSComponent(int reason)
        {
        }

        /// <summary>Locks the CMS for the reason given: it is locked already.</summary>
        public void Lock(int reason)
        {
        }

        /// <summary>Schedules the CMS to lock again in that many days: it never unlocks here, so nothing to schedule.</summary>
        public void UpdateScheduledLockJob(int daysUntilRelock)
        {
        }

        /// <summary>No agent to send the CMS state to.</summary>
        public void ResendCurrentCMSState()
        {
        }

        /// <summary>The reasons the agent accepts for unlocking the CMS: no agent here, so none.</summary>
        public static string[] GetReasonList(bool serviceUser)
        {
            return new string[0];
        }

        /// <summary>The reason the CMS was last unlocked for: it never was.</summary>
        public static string ReasonUnlocked
        {
            get { return string.Empty; }
        }

        /// <summary>Asks the agent to unlock the CMS: refused, the CMS stays locked.</summary>
        public void UnLock(int daysUntilRelock, string reason, bool serviceUser)
        {
        }
    }
}
