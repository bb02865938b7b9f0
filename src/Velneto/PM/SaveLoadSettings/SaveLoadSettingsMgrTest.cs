/*
 * Wraps the manager's group-list call in a static method that passes mode and groupList to
 * SaveLoadSettingsMgr.Instance and returns its result unchanged.
 */
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.PM.EnablerManagement;




namespace Velneto.PM.SaveLoadSettings
{
    public class SaveLoadSettingsMgrTest
    {
        public SaveLoadSettingsMgrTest()
        { }

        public static string[] AddGroupsThatWereNotDisplayed(string mode, string[] groupList)
        {
            // Nothing is checked here, so null or empty arguments reach the manager as given.
            return SaveLoadSettingsMgr.Instance.AddGroupsThatWereNotDisplayed(mode, groupList);
        }
    }
}
