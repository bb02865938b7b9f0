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
    }
}
