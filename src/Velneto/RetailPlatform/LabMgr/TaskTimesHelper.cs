using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.LabMgr
{
    /// <summary>
    /// The times the lab manager's task time calculators start from, as the admin's lab manager screens set them: a
    /// property (FilmPreparationTime, PreviewRate, TransferRateToDLS...) of a category of work (APEX, DLS), kept under
    /// LabMgrSettings\TaskTimes\&lt;category&gt;. A property never set reads -1.
    /// </summary>
    public static class TaskTimesHelper
    {
        private const string TaskTimesKey = @"LabMgrSettings\TaskTimes\";

        public static int GetProperty(string category, string property)
        {
            return Cfg.GetInt(TaskTimesKey + category, property, -1);
        }

        public static void SetProperty(string category, string property, int value)
        {
            Cfg.SetInt(TaskTimesKey + category, property, value);
        }
    }
}
