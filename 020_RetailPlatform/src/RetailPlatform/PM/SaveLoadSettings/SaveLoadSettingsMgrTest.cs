using Velneto.RetailPlatform.LoggingHelper;
using Velneto.RetailPlatform.PathAccessor;
using Velneto.PM.EnablerManager;




namespace Velneto.PM.SaveLoadSettings
{
    public class SaveLoadSettingsMgrTest
    {
        public SaveLoadSettingsMgrTest()
        { }

        public static string[] AddGroupsThatWereNotDisplayed(string mode, string[] groupList)
        {
            return SaveLoadSettingsMgr.Instance.AddGroupsThatWereNotDisplayed(mode, groupList);
        }
    }
}
